/*
 * Handles a standalone wrong cap that falls by itself at the game speed. A tap or swipe over it
 * fires the wrong-cap response once: optional vibration, the explosion sound, a burst sprite, a
 * double-size explosion child, a shake value of 1, the shared wrongCapPressed flag and a
 * GAME_OVER_STATUS preference of 0. Missing it costs nothing, because it is simply destroyed below
 * the view.
 */
using UnityEngine;

public class WrongDotCap : MonoBehaviour {
	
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

		
		if(!GamePlayController.gameOver)
			transform.Translate (0f, -GamePlayController.gameSpeed*Time.deltaTime, 0f);

		if (Camera.main.WorldToViewportPoint (transform.position).y < -0.05f) {
			Destroy (gameObject);
				}
		// This is the held-button state for this frame, and OnMouseEnter fires the response only
		// while dragging.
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
						// VIBRATION_KEY defaults to 1, so vibration is on unless the preference
						// holds another value.
						if (PlayerPrefs.GetInt ("VIBRATION_KEY", 1) == 1)
						Handheld.Vibrate ();
						GamePlayAudioController.gamePlayAudioController.Explosion ();
						spriteRenderer.sprite = burst [i];
						GameObject temp = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1f), transform.rotation);
						temp.transform.localScale *=2;
			temp.transform.parent = transform;

						ShakeTheEnvironment.shakeTheEnvironment.shake = 1f;
						GamePlayController.wrongCapPressed = true;

						PlayerPrefs.SetInt ("GAME_OVER_STATUS", 0);

						
				}
	}
	void OnMouseEnter(){

		if (!exploded && enableSwipe && !GamePlayController.gameOver) {
			int i = Random.Range (0, burst.Length);
			if (PlayerPrefs.GetInt ("VIBRATION_KEY", 1) == 1)
			Handheld.Vibrate ();
			GamePlayAudioController.gamePlayAudioController.Explosion ();
			exploded = true;
			spriteRenderer.sprite = burst [i];
			GameObject temp = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z-1f), transform.rotation);
			temp.transform.localScale *=2;
				temp.transform.parent = transform;
			ShakeTheEnvironment.shakeTheEnvironment.shake = 1f;
			GamePlayController.wrongCapPressed = true;

			PlayerPrefs.SetInt ("GAME_OVER_STATUS", 0);
				
				}
	
	}

	/// <summary>
	/// Removes the dot when it overlaps a chain cap, which RollCapHorizontal and RollCapVertical
	/// name Start or Mid.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.name == "Start" || coll.gameObject.name == "Mid")
						Destroy (this.gameObject);
	}
}
