/*
 * Runs one round: it resets the static state that caps and other controllers read, spawns falling
 * caps on timers, and speeds up play at two random score thresholds. Update watches the shared
 * miss count and wrong-cap flag, and either one ends the round. Two seconds later CallGameOver
 * saves the scores and either shows the interstitial or loads the game-over scene. Ad handlers are
 * attached in Start and removed in OnDestroy, and the banner flag decides where the score text
 * sits.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class GamePlayController : MonoBehaviour {

	public GameObject dotCap;
	public GameObject wrongCap;
	public GameObject rollCapVertical;
	public GameObject rollCapHorizontal;
	public TextMesh scoreText;
	public GameObject scoreTextObject;
	public static GameObject pausePanel;
	public static Vector3 rollCapPosition;
	public static GamePlayController gamePlayController;
	public static int missedCount;
	public static int score;
	//to show ad only after a certain amount of score
	private int adScore;
	public static bool gameOver;
	public static bool wrongCapPressed;
	public static float gameSpeed;
	public GameObject lifeObjects;
	public static int lifeInstantiationCount;
	public static int balanceLife;
	//handling life position
	private float tempPositionX;
	private float tempPositionZ;
	//handling banner position
	public static bool isAdShowing;
	//getting two ranges to apply speed increase
	private bool incrementedFirst;
	private bool incrementedSecond;
	private int lowerScoreLimit;
	private int upperScoreLimit;
	/// <summary>
	/// The previous spawn x, whose sign sends the next dot to the other half of the view.
	/// </summary>
	private float tempRandomDot;


	// Use this for initialization
	void Start () {
		incrementedFirst = false;
		incrementedSecond = false;
		gameSpeed = 3;
		gamePlayController = this;
		gameOver = false;
		wrongCapPressed = false;
		lifeInstantiationCount = 1;
		balanceLife = 3;
		tempPositionX = 0.01f;
		tempPositionZ = 9.5f;
		missedCount = 0;
		score = 0;
		Time.timeScale = 1;

		// Int bounds exclude the maximum, so the first speed-up comes at a score above 4000–4999
		// and the second above 8000–8999.
		lowerScoreLimit = Random.Range (4000, 5000);
		upperScoreLimit = Random.Range (8000, 9000);

		pausePanel = GameObject.Find ("PausePanel");
		pausePanel.SetActive (false);
		// Dots start almost at once and repeat every 0.5 s; roll caps come first after 7 s, then
		// every 7 s.
		InvokeRepeating("GenerateDotCap", 0.01f, 0.5f);
		InvokeRepeating ("GenerateRollCap", 7f, 7f);

		//ad setting
		adScore = PlayerPrefs.GetInt ("AD_SCORE",0);
		//life instantiation X and Z values added to move
		for (int i = 0; i < 3; i++) {
			// Places three icons along the bottom at viewport x 0.01, 0.06 and 0.11, each 0.01
			// less deep than the one before.
			Instantiate (lifeObjects, Camera.main.ViewportToWorldPoint (new Vector3 (tempPositionX, 0.01f, tempPositionZ)), transform.rotation);
			tempPositionX = tempPositionX + 0.05f;
			tempPositionZ = tempPositionZ - 0.01f;
		}

		AdController.bannerView.AdLoaded += new System.EventHandler<System.EventArgs> (AdLoded);
		AdController.bannerView.AdOpened += new System.EventHandler<System.EventArgs> (OnClickedBanner);
		AdController.bannerView.Show ();
		AdController.interstitialAd.AdClosed += new System.EventHandler<System.EventArgs> (HandleAdClosed);

	}
	/// <summary>
	/// Requests the next interstitial, then loads the game-over scene that CallGameOver skipped in
	/// order to show the ad.
	/// </summary>
	void HandleAdClosed(object sender, System.EventArgs e){
		AdRequest request = new AdRequest.Builder().Build();
		AdController.interstitialAd.LoadAd(request);
		Application.LoadLevel ("GameOverScene");
	}

	/// <summary>
	/// The ads outlive the round, so its handlers leave with it.
	/// </summary>
	void OnDestroy(){
		AdController.bannerView.AdLoaded -= new System.EventHandler<System.EventArgs> (AdLoded);
		AdController.bannerView.AdOpened -= new System.EventHandler<System.EventArgs> (OnClickedBanner);
		AdController.interstitialAd.AdClosed -= new System.EventHandler<System.EventArgs> (HandleAdClosed);
	}


	// Update is called once per frame
	void Update () {
		if (score > lowerScoreLimit && !incrementedFirst) {
			incrementedFirst = true;
			gameSpeed = 3.5f;
			// CancelInvoke without arguments stops both timers, so both are restarted here, with
			// the dot spawn at a shorter interval.
			CancelInvoke ();
			InvokeRepeating("GenerateDotCap",0.01f, 0.45f);
			InvokeRepeating ("GenerateRollCap", 7f, 7f);
		}
		if (score > upperScoreLimit && !incrementedSecond) {
			incrementedSecond = true;
			gameSpeed = 4f;
			CancelInvoke ();
			InvokeRepeating("GenerateDotCap",0.01f, 0.42f);
			InvokeRepeating ("GenerateRollCap", 7f, 7f);
		}

		// The score text drops to viewport y 0.9 while a banner counts as showing, and sits at
		// 0.98 otherwise.
		if (isAdShowing) {
			scoreTextObject.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.98f, 0.9f, 9.3f));
		} else {
			scoreTextObject.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0.98f, 0.98f, 9.3f));
		}

		// Escape, which Unity also reports for the Android back key, toggles pause.
		if (Input.GetKeyUp (KeyCode.Escape) && !pausePanel.activeInHierarchy) {
			PauseGame ();
		}
		else if (Input.GetKeyUp (KeyCode.Escape) && pausePanel.activeInHierarchy) {
			ResumeGame ();
		}

		//game over calling from here
		if (missedCount >= 3 && !gameOver) {
			gameOver = true;
			PlayerPrefs.SetInt ("GAME_OVER_STATUS", 1);
			StartCoroutine (GameOverDelay (2));
		} else if (wrongCapPressed && !gameOver) {
			gameOver = true;
			wrongCapPressed = false;
			StartCoroutine (GameOverDelay (2));
		}

		scoreText.text = "" + score;
	}

	//RollDots
	public void GenerateRollCap(){
		// A value of 0 or 1 picks vertical or horizontal; both start centred just above the view.
		int vertHor = Random.Range (0, 2);
		if (vertHor == 0) {
			GameObject rollVertical = (GameObject)Instantiate (rollCapVertical,Camera.main.ViewportToWorldPoint(new Vector3(0.5f,1.1f,10f)),transform.rotation);
			rollVertical.name = "RollCapVertical";
		} else if (vertHor == 1) {
			GameObject rollHorizontal = (GameObject)Instantiate (rollCapHorizontal ,Camera.main.ViewportToWorldPoint(new Vector3(0.5f,1.1f,10f)),rollCapHorizontal.transform.rotation);
			rollHorizontal.name = "RollCapHorizontal";
		}
	}


	public void GenerateDotCap(){
		float randomPosition = 0f;
		int randomDot = Random.Range (0, 10);
		// max limits and min limits added as 0.5f and 0f
		if (tempRandomDot <= 0f) {
			randomPosition = Random.Range (0f, Camera.main.ViewportToWorldPoint (new Vector3 (1f, 1f, 1f)).x - 0.5f);
			tempRandomDot = randomPosition;
		} else if (tempRandomDot > 0f) {
			randomPosition = Random.Range (-Camera.main.ViewportToWorldPoint (new Vector3 (1f, 1f, 1f)).x + 0.5f, 0f);
			tempRandomDot = randomPosition;
		}
		// Values 0–7 spawn a dot cap and 8–9 a wrong cap, giving an 80% chance of a dot, placed
		// 0.6 above the top edge.
		if (randomDot <= 7) {
			Instantiate (dotCap, new Vector3 (randomPosition,
				Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f, 1.0f)).y + 0.6f, 0), transform.rotation);
		} else if (randomDot >= 8) {
			Instantiate (wrongCap, new Vector3 (randomPosition,
				Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 1.0f, 1.0f)).y + 0.6f, 0), transform.rotation);
		}
	}

	public void PauseGame(){
		pausePanel.SetActive (true);
		Time.timeScale = 0;

	}

	public void ResumeGame(){
		pausePanel.SetActive (false);
		Time.timeScale = 1;
	}


	/// <summary>
	/// Adds this round's score to the saved total. Once that total reaches 2500 with an ad loaded,
	/// it resets and the interstitial shows. For example, rounds of 1200 and 1500 give 2700, so the
	/// ad shows after the second round.
	/// </summary>
	void CallGameOver (){
		AdController.bannerView.Hide ();
		ScoreValidation ();
		Time.timeScale = 1;
		adScore = adScore + score;
		PlayerPrefs.SetInt ("AD_SCORE", adScore);
		if (AdController.interstitialAd.IsLoaded () && adScore >= 2500) {
			//show ad
			PlayerPrefs.SetInt ("AD_SCORE", 0);
			AdController.interstitialAd.Show ();
		} else {
			Application.LoadLevel ("GameOverScene");
		}
	}

	void ScoreValidation(){
		PlayerPrefs.SetInt ("SCORE_KEY", score);
		if (PlayerPrefs.GetInt ("HISCORE_KEY", 0) < score) {
			PlayerPrefs.SetInt ("HISCORE_KEY", score);
		}
	}

	IEnumerator GameOverDelay(float delay){
		yield return new WaitForSeconds (delay);
		CallGameOver ();
	}

	/// <summary>
	/// Returning to the app leaves the pause panel open.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			PauseGame ();
		}
	}

	void OnClickedBanner(object sender, System.EventArgs e){
		PauseGame ();
	}

	/// <summary>
	/// Unlike the handler in AdController, this one shows the banner.
	/// </summary>
	public static void AdLoded(object sender, System.EventArgs e){
		AdController.bannerView.Show ();
		isAdShowing = true;
	}
}
