/*
 * Handles a wrong cap that is a child of a roll-cap chain and moves only with its parent. A tap or
 * swipe over it fires the wrong-cap response once: optional vibration, the explosion sound, a
 * burst sprite, a double-size explosion, a shake value of 1, wrongCapPressed set, and
 * GAME_OVER_STATUS set to 0. Leaving below the view only destroys it, and no life is lost.
 */
using UnityEngine;

public class WrongRollCap : MonoBehaviour {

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

		
		// Destroying it lowers the parent chain's child count, and the chain removes itself once
		// that count reaches zero.
		if (Camera.main.WorldToViewportPoint (transform.position).y < -0.05f) {
			Destroy (gameObject);
				}
		if (!Input.GetMouseButton (0)) {
			enableSwipe = false;
				} else {
			enableSwipe = true;
				}
		
	}
	
	void OnMouseDown(){

		if (!exploded && !GamePlayController.gameOver) {
						int i = Random.Range (0, burst.Length);
						// Setting exploded before the effects makes a later OnMouseEnter on the
						// same cap do nothing.
						exploded = true;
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

		// enableSwipe comes from Update, so entering the cap with the button up is ignored.
		if (!exploded && enableSwipe && !GamePlayController.gameOver) {
						int i = Random.Range (0, burst.Length);
			if (PlayerPrefs.GetInt ("VIBRATION_KEY", 1) == 1)
						Handheld.Vibrate ();
						GamePlayAudioController.gamePlayAudioController.Explosion ();
						exploded = true;
						spriteRenderer.sprite = burst [i];
						GameObject temp = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1f), transform.rotation);
						temp.transform.localScale *=2;
			temp.transform.parent = transform;
						ShakeTheEnvironment.shakeTheEnvironment.shake = 1f;
						GamePlayController.wrongCapPressed = true;

			PlayerPrefs.SetInt ("GAME_OVER_STATUS", 0);
				
				}
	}

}
