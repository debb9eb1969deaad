/*
 * Builds the game-over screen from PlayerPrefs values left by the gameplay scene: one of two found
 * objects shows how the round ended, and the last and best scores are printed.
 */
using UnityEngine;
public class GameOverController : MonoBehaviour {

	public TextMesh score;
	public TextMesh highScore;
	public GameObject burnedHand;
	public GameObject wasted;

	void Start () {

		burnedHand = GameObject.Find ("Hand");

		wasted = GameObject.Find ("Caps");
		burnedHand.SetActive (false);
		wasted.SetActive(false);
		// The default 0 shows the burned hand with a sizzle; the gameplay scene stores 1 when
		// three caps are missed.
		if (PlayerPrefs.GetInt ("GAME_OVER_STATUS", 0) == 0) {
			GameOverAudioController.gameOverAudioController.SizzilingSound ();
			burnedHand.SetActive (true);
		} else {
			wasted.SetActive(true);
		}

		score.text = "score " + PlayerPrefs.GetInt ("SCORE_KEY", 0);
		highScore.text = "Best Score " + PlayerPrefs.GetInt ("HISCORE_KEY", 0);
		AdController.bannerView.AdLoaded += new System.EventHandler<System.EventArgs>(AdLoded);
	}

	void OnDestroy () {
		AdController.bannerView.AdLoaded -= new System.EventHandler<System.EventArgs>(AdLoded);
	}


	public static void AdLoded(object sender, System.EventArgs e){
		AdController.bannerView.Hide ();
		GamePlayController.isAdShowing = true;
	}
}
