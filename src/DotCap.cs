/*
 * A falling cap that the player pops. Each frame it drops by the shared game speed until game
 * over. A tap, or a drag across it with the button held, pops it once for 50 points. If it leaves
 * the bottom of the view without being popped, it counts as a miss and costs a life.
 */
using UnityEngine;

public class DotCap : MonoBehaviour {

	private bool enableSwipe;
	private SpriteRenderer spriteRenderer;
	public Sprite[] burst;
	public GameObject explosion;
	private bool exploded;
	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		exploded = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GamePlayController.gameOver) {
			transform.Translate (0, -GamePlayController.gameSpeed * Time.deltaTime, 0);
		}

		// A viewport y below -0.05 means the cap has fully left the bottom. Popped caps are
		// removed here too, without a penalty.
		if(Camera.main.WorldToViewportPoint(transform.position).y < -0.05f){
			if (!exploded) {
				GamePlayController.missedCount = GamePlayController.missedCount + 1;
				GamePlayController.balanceLife = GamePlayController.balanceLife - 1;
				GamePlayAudioController.gamePlayAudioController.OutSound ();
			}
			Destroy(gameObject);
		}
		// Tracks the held button so that OnMouseEnter can pop caps by swiping.
		if(Input.GetMouseButton(0)){
			enableSwipe = true;
		}
		else{enableSwipe = false; }
	}

	void OnMouseDown(){
		if (!exploded) {
			if (!GamePlayController.gameOver) {
				int arrayPosition = Random.Range (0, burst.Length);
				exploded = true;
				GamePlayAudioController.gamePlayAudioController.PopSound ();
				spriteRenderer.sprite = burst [arrayPosition];
				// The explosion sits one unit lower on z and is parented to the cap, so it falls
				// and is destroyed with it.
				GameObject explosionObj = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation);
				explosionObj.transform.parent = transform;
				GamePlayController.score = GamePlayController.score + 50;
			}
		}
	}

	void OnMouseEnter(){
		if (!exploded && enableSwipe) {
			if (!GamePlayController.gameOver) {
				int arrayPosition = Random.Range (0, burst.Length);
				GamePlayAudioController.gamePlayAudioController.PopSound ();
				exploded = true;
				spriteRenderer.sprite = burst [arrayPosition];
				GameObject explosionObj = (GameObject)Instantiate (explosion, new Vector3 (transform.position.x, transform.position.y, transform.position.z - 1), transform.rotation);
				explosionObj.transform.parent = transform;
				GamePlayController.score = GamePlayController.score + 50;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.name == "Start" || coll.gameObject.name == "Mid") {
			Destroy (gameObject);
		}
	}
}
