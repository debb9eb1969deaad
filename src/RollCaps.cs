/*
 * Handles one poppable cap that moves with its chain. A tap, or a swipe with the button held, pops
 * it once for 50 points. Falling below the view destroys it, and it costs a life if it was never
 * popped.
 */
using UnityEngine;

public class RollCaps : MonoBehaviour {

	bool enableSwipe;
	SpriteRenderer spriteRenderer;
	public Sprite[] burst;
	public GameObject explosion;
	bool exploded;

	// Use this for initialization
	void Start () {

		spriteRenderer = GetComponent<SpriteRenderer> ();
		exploded = false;
	
	}

	// Update is called once per frame
	void Update () {

		if (Camera.main.WorldToViewportPoint (transform.position).y < -0.05f) {
						// Either pop handler sets exploded, so a popped cap leaves without penalty
						// and no cap scores twice.
						if (!exploded) {
								GamePlayController.missedCount++;
								GamePlayController.balanceLife--;
								GamePlayAudioController.gamePlayAudioController.OutSound ();
						}
						Destroy (gameObject);
				}
		// Records each frame whether the mouse button is held, so OnMouseEnter pops only during a
		// drag.
		if (!Input.GetMouseButton (0)) {
			enableSwipe = false;
				} else {
			enableSwipe = true;
				}
	}

	void OnMouseDown(){

		if (!exploded && !GamePlayController.gameOver) {
						int i = Random.Range (0, burst.Length);
						exploded = true;
						GamePlayAudioController.gamePlayAudioController.PopSound ();
						spriteRenderer.sprite = burst [i];
						// The explosion sits one unit nearer on z and is parented here, so it
						// follows the cap.
						GameObject temp = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1f), transform.rotation);
						temp.transform.parent = transform;
						GamePlayController.score += 50;
				}
	}

	void OnMouseEnter(){

		if (!exploded && enableSwipe && !GamePlayController.gameOver) {
			int i = Random.Range (0, burst.Length);
			GamePlayAudioController.gamePlayAudioController.PopSound ();
			exploded = true;
			spriteRenderer.sprite = burst [i];
			GameObject temp = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z-1f), transform.rotation);
			temp.transform.parent = transform;
			GamePlayController.score += 50;
				}
	}
}
