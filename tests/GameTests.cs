/*
 * Drives the game through its scenes with xUnit. Each test builds a scene through Scenes.Start,
 * steps frames with Engine, and plays taps, swipes, keys, pauses and ad events. It then checks the
 * live objects, static GamePlayController fields, saved PlayerPrefs, and the console lines that
 * stand for sounds, vibration, ads and scene changes. Helpers place and find objects in viewport
 * coordinates, 0 to 1 across the screen, through Camera.main.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job through the scenes as the example makes them.
public class GameTests {
	readonly StringWriter printed = new StringWriter ();

	/// <summary>
	/// Each test starts with empty prefs and its own capture of everything printed.
	/// </summary>
	public GameTests () {
		Console.SetOut (printed);
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// The Frame runs Awake and Start of every built object before the test looks at the scene.
	/// </summary>
	static GamePlayController Play (string scene) {
		Scenes.Start (scene);
		Engine.Frame ();
		return GamePlayController.gamePlayController;
	}

	/// <summary>
	/// -1 tells a missing key apart from the 0 and 1 the game stores.
	/// </summary>
	static int Prefs (string key) { return PlayerPrefs.GetInt (key, -1); }

	/// <summary>
	/// Unlike GameObject.Find, this also lists inactive objects and every duplicate.
	/// </summary>
	static List<GameObject> Named (string name) { return Engine.Objects.Where (o => o.name == name).ToList (); }

	/// <summary>
	/// Viewport z 10 puts the clone at world z 0, so (0.5, 0.5) becomes (0, 0, 0). The Frame wakes
	/// and starts the clone.
	/// </summary>
	static GameObject Spawn (GameObject prefab, float x, float y) {
		GameObject o = (GameObject)Object.Instantiate (prefab, Camera.main.ViewportToWorldPoint (new Vector3 (x, y, 10f)), Quaternion.identity);
		Engine.Frame ();
		return o;
	}

	static Vector3 At (GameObject o) { return Camera.main.WorldToViewportPoint (o.transform.position); }

	/// <summary>
	/// The first Frame delivers OnMouseDown to the nearest collider under the finger; the second
	/// runs with the finger lifted.
	/// </summary>
	static void Tap (GameObject o) {
		Engine.Down (At (o).x, At (o).y);
		Engine.Frame ();
		Engine.Up ();
		Engine.Frame ();
	}

	/// <summary>
	/// The pointer starts 0.2 of the screen height below the object, which is 2 world units and so
	/// outside its 0.4 radius. It then moves onto the object so OnMouseEnter fires; held decides
	/// whether the finger is down meanwhile.
	/// </summary>
	static void Swipe (GameObject o, bool held) {
		Engine.Move (At (o).x, At (o).y - 0.2f);
		if (held)
			Engine.Down (At (o).x, At (o).y - 0.2f);
		Engine.Frame ();
		Engine.Move (At (o).x, At (o).y);
		Engine.Frame ();
		Engine.Up ();
		Engine.Frame ();
	}

	[Fact]
	public void RoundStartsWithLivesCapsAndRowsAfterSevenSeconds () {
		Play ("GamePlayScene");
		Engine.Run (0.9f);
		Assert.Equal ("0", GameObject.Find ("Score").GetComponent<TextMesh> ().text);
		Assert.Null (GameObject.Find ("PausePanel"));
		// Three lives sit in the bottom left corner, and the first two caps lie on opposite sides
		// of the centre line, as their x product is not positive.
		Assert.Equal (3, Named ("Life(Clone)").Count (o => At (o).x < 0.15f && At (o).y < 0.05f));
		List<GameObject> caps = Engine.Objects.Where (o => o.GetComponent<DotCap> () != null || o.GetComponent<WrongDotCap> () != null).ToList ();
		Assert.Equal (2, caps.Count);
		Assert.True (caps [0].transform.position.x * caps [1].transform.position.x <= 0f);
		for (int i = 0; i < 12; i++) {
			GamePlayController.missedCount = 0;
			Engine.Run (0.5f);
		}
		Assert.DoesNotContain (Engine.Objects, o => o.name.StartsWith ("RollCap"));
		Engine.Run (0.1f);
		Assert.Contains (Engine.Objects, o => o.name.StartsWith ("RollCap"));
	}

	[Fact]
	public void GoodCapScoresOnceByTapOrHeldSwipe () {
		GamePlayController play = Play ("GamePlayScene");
		// A tap scores 50 and bursts the cap; a later held swipe over the same cap adds nothing.
		GameObject cap = Spawn (play.dotCap, 0.5f, 0.5f);
		Tap (cap);
		Assert.Equal (50, GamePlayController.score);
		Assert.StartsWith ("burst", cap.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Contains (Named ("Explosion(Clone)"), o => o.transform.parent == cap.transform);
		Assert.Contains ("sound pop", printed.ToString ());
		Swipe (cap, true);
		Assert.Equal (50, GamePlayController.score);

		GameObject other = Spawn (play.dotCap, 0.5f, 0.3f);
		// An unheld swipe leaves a fresh cap alone and a held one scores it. A row's middle cap
		// also gives 50, for 150 in the score text.
		Swipe (other, false);
		Assert.Equal (50, GamePlayController.score);
		Swipe (other, true);
		Assert.Equal (100, GamePlayController.score);
		Tap (Spawn (play.rollCapVertical.GetComponent<RollCapVertical> ().midCap, 0.5f, 0.7f));
		Assert.Equal ("150", GameObject.Find ("Score").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void ThreeMissedCapsEndTheRoundWithCaps () {
		GamePlayController play = Play ("GamePlayScene");
		// A burning cap spawned at the bottom edge is gone within 0.3 s without counting as a
		// miss. A good cap there costs one miss, one life and the out sound.
		GameObject wrong = Spawn (play.wrongCap, 0.5f, 0f);
		Engine.Run (0.3f);
		Assert.True (wrong == null);
		Assert.Equal (0, GamePlayController.missedCount);
		Spawn (play.dotCap, 0.5f, 0f);
		Engine.Run (0.3f);
		Assert.Equal (1, GamePlayController.missedCount);
		Assert.Equal (2, Named ("Life(Clone)").Count);
		Assert.Contains ("sound out", printed.ToString ());
		Assert.False (GamePlayController.gameOver);
		Spawn (play.dotCap, 0.3f, 0f);
		Spawn (play.dotCap, 0.7f, 0f);
		// Two more misses make three: no lives are left, the round is over, and 2 s later the game
		// over scene shows the caps picture for status 1.
		Engine.Run (0.3f);
		Assert.Empty (Named ("Life(Clone)"));
		Assert.True (GamePlayController.gameOver);
		Engine.Run (2f);
		Assert.Contains ("scene GameOverScene", printed.ToString ());
		Assert.Equal (1, Prefs ("GAME_OVER_STATUS"));
		Assert.NotNull (GameObject.Find ("Caps"));
		Assert.Null (GameObject.Find ("Hand"));
	}

	[Fact]
	public void WrongCapShakesVibratesWhenOnAndEndsTheRoundWithTheHand () {
		// 0 here means vibration off, so the tap on a burning cap explodes and shakes the
		// background but prints no vibrate.
		PlayerPrefs.SetInt ("VIBRATION_KEY", 0);
		GamePlayController play = Play ("GamePlayScene");
		GameObject environment = GameObject.Find ("Environment");
		Vector3 home = environment.transform.position;
		GameObject wrong = Spawn (play.wrongCap, 0.5f, 0.5f);
		Tap (wrong);
		Assert.DoesNotContain ("vibrate", printed.ToString ());
		Assert.Contains ("sound explosion", printed.ToString ());
		// The explosion clone is doubled in size and hung under the burning cap.
		Assert.Contains (Named ("Explosion(Clone)"), o => o.transform.parent == wrong.transform && o.transform.localScale.x == 2f);
		Assert.NotEqual (home, environment.transform.position);
		// The shake ends within 1.1 s and puts the background back exactly.
		Engine.Run (1.1f);
		Assert.Equal (home, environment.transform.position);
		Engine.Run (1f);
		// Status 0 gives the hand picture, and the sizzle plays at full volume because the sound
		// key is unset.
		Assert.Equal (0, Prefs ("GAME_OVER_STATUS"));
		Assert.NotNull (GameObject.Find ("Hand"));
		Assert.Null (GameObject.Find ("Caps"));
		Assert.Contains ("sound sizzle (volume 1)", printed.ToString ());

		PlayerPrefs.SetInt ("VIBRATION_KEY", 1);
		play = Play ("GamePlayScene");
		// With vibration on, a held swipe over a row's burning middle cap vibrates and ends the
		// round.
		Swipe (Spawn (play.rollCapVertical.GetComponent<RollCapVertical> ().wrongCapMid, 0.5f, 0.5f), true);
		Assert.Contains ("vibrate", printed.ToString ());
		Assert.True (GamePlayController.gameOver);
	}

	[Fact]
	public void RowsFallTogetherRemoveDotsAndThemselves () {
		GamePlayController play = Play ("GamePlayScene");
		foreach (GameObject prefab in new[] { play.rollCapVertical, play.rollCapHorizontal }) {
			// Each row is made just above the top edge with its prefab's rotation. One Frame later
			// it has at least three caps as children, with Start first.
			GameObject row = (GameObject)Object.Instantiate (prefab, Camera.main.ViewportToWorldPoint (new Vector3 (0.5f, 1.1f, 10f)), prefab.transform.rotation);
			Engine.Frame ();
			List<GameObject> caps = Engine.Objects.Where (o => o.transform.parent == row.transform).ToList ();
			Assert.True (caps.Count >= 3);
			Assert.Equal ("Start", caps [0].name);
			Assert.All (caps.Skip (1), c => Assert.Equal ("Mid", c.name));
			float y = caps [1].transform.position.y;
			Engine.Run (0.5f);
			// In 0.5 s the second cap drops 1.5 world units, 3 a second, checked to two decimals.
			Assert.Equal (y - 1.5f, caps [1].transform.position.y, 2);

			// A good cap spawned on a row cap is gone after a frame, and no miss is counted.
			GameObject dot = Spawn (play.dotCap, At (caps [1]).x, At (caps [1]).y);
			Engine.Frame ();
			Assert.True (dot == null);
			Assert.Equal (0, GamePlayController.missedCount);
			// Once all its caps are destroyed, the row object goes too within 0.1 s.
			caps.ForEach (Object.Destroy);
			Engine.Run (0.1f);
			Assert.True (row == null);
		}
	}

	[Fact]
	public void SpeedStepsPastRandomScores () {
		Play ("GamePlayScene");
		// Setting the score and running one frame moves the speed: 4000 gives 3, 5000 gives 3.5
		// and 9000 gives 4.
		GamePlayController.score = 4000;
		Engine.Frame ();
		Assert.Equal (3f, GamePlayController.gameSpeed);
		GamePlayController.score = 5000;
		Engine.Frame ();
		Assert.Equal (3.5f, GamePlayController.gameSpeed);
		HashSet<GameObject> before = Engine.Objects.ToHashSet ();
		Engine.Run (1f);
		// At speed 3.5, one second makes exactly three new objects with Cap in their names.
		Assert.Equal (3, Engine.Objects.Count (o => !before.Contains (o) && o.name.Contains ("Cap")));
		GamePlayController.score = 9000;
		Engine.Frame ();
		Assert.Equal (4f, GamePlayController.gameSpeed);
	}

	[Fact]
	public void BackKeyAppPauseAndBannerPauseTheRound () {
		Play ("GamePlayScene");
		// Escape pauses with the panel and timeScale 0, and a second Escape resumes. An app pause
		// stops time, the ResumeGame message restarts it, and an opened banner pauses again.
		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
		Assert.NotNull (GameObject.Find ("PausePanel"));
		Assert.Equal (0f, Time.timeScale);
		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
		Assert.Null (GameObject.Find ("PausePanel"));
		Assert.Equal (1f, Time.timeScale);
		Engine.Pause (true);
		Assert.Equal (0f, Time.timeScale);
		GameObject.Find ("GamePlay").SendMessage ("ResumeGame");
		Assert.Null (GameObject.Find ("PausePanel"));
		AdController.bannerView.FireAdOpened ();
		Assert.NotNull (GameObject.Find ("PausePanel"));
	}

	[Fact]
	public void RoundEndKeepsTheBestScoreAndShowsTheInterstitialFrom2500WhenLoaded () {
		Play ("GamePlayScene");
		AdController.interstitialAd.FireAdLoaded ();
		// With a loaded interstitial and a 2400 score, three misses change scene between 1.9 and
		// 2.1 s. The banner is hidden just before, no interstitial shows, and 2400 is saved as
		// score, best and ad score.
		GamePlayController.score = 2400;
		GamePlayController.missedCount = 3;
		Engine.Run (1.9f);
		Assert.DoesNotContain ("scene", printed.ToString ());
		Engine.Run (0.2f);
		Assert.Contains ("banner hidden\nscene GameOverScene", printed.ToString ());
		Assert.DoesNotContain ("interstitial shown", printed.ToString ());
		Assert.Equal (new[] { 2400, 2400, 2400 }, new[] { Prefs ("SCORE_KEY"), Prefs ("HISCORE_KEY"), Prefs ("AD_SCORE") });

		Play ("GamePlayScene");
		AdController.interstitialAd.FireAdLoaded ();
		// A 100 round keeps best 2400, resets the ad score to 0 and shows the interstitial; the
		// scene then waits until the ad is closed.
		GamePlayController.score = 100;
		GamePlayController.missedCount = 3;
		printed.GetStringBuilder ().Clear ();
		Engine.Run (2.1f);
		Assert.Equal (new[] { 100, 2400, 0 }, new[] { Prefs ("SCORE_KEY"), Prefs ("HISCORE_KEY"), Prefs ("AD_SCORE") });
		Assert.Contains ("interstitial shown", printed.ToString ());
		Assert.DoesNotContain ("scene", printed.ToString ());
		AdController.interstitialAd.FireAdClosed ();
		Engine.Frame ();
		Assert.Contains ("scene GameOverScene", printed.ToString ());
		// On the game over screen, a loaded or opened banner is not shown and does not stop time.
		AdController.bannerView.FireAdLoaded ();
		AdController.bannerView.FireAdOpened ();
		Assert.DoesNotContain ("banner shown", printed.ToString ());
		Assert.Equal (1f, Time.timeScale);

		Play ("GamePlayScene");
		// No FireAdLoaded comes in this round, and even 2600 changes scene with no interstitial.
		GamePlayController.score = 2600;
		GamePlayController.missedCount = 3;
		printed.GetStringBuilder ().Clear ();
		Engine.Run (2.1f);
		Assert.DoesNotContain ("interstitial shown", printed.ToString ());
		Assert.Contains ("scene GameOverScene", printed.ToString ());
	}

	[Fact]
	public void GameOverScreenShowsCapsAndScoresAndHidesALoadedBanner () {
		// Status 1, score 300 and best 900, set before the scene, give the caps picture, both
		// texts and no sizzle. A banner loading there is hidden at once.
		PlayerPrefs.SetInt ("GAME_OVER_STATUS", 1);
		PlayerPrefs.SetInt ("SCORE_KEY", 300);
		PlayerPrefs.SetInt ("HISCORE_KEY", 900);
		Play ("GameOverScene");
		Assert.NotNull (GameObject.Find ("Caps"));
		Assert.Null (GameObject.Find ("Hand"));
		Assert.Equal ("score 300", GameObject.Find ("Score").GetComponent<TextMesh> ().text);
		Assert.Equal ("Best Score 900", GameObject.Find ("BestScore").GetComponent<TextMesh> ().text);
		Assert.DoesNotContain ("sizzle", printed.ToString ());
		AdController.bannerView.FireAdLoaded ();
		Assert.EndsWith ("banner hidden", printed.ToString ().Trim ());
	}

	[Fact]
	public void AdsHideALoadedBannerButShowItInARound () {
		Play ("MainMenuScene");
		// In the menu a loaded banner is hidden and isAdShowing is set; a failed load clears it.
		AdController.bannerView.FireAdLoaded ();
		Assert.EndsWith ("banner hidden", printed.ToString ().Trim ());
		Assert.True (GamePlayController.isAdShowing);
		AdController.bannerView.FireAdFailedToLoad ("no fill");
		Assert.False (GamePlayController.isAdShowing);

		Play ("GamePlayScene");
		// In a round the banner is shown on the next frame, and the score text moves from viewport
		// y 0.98 down to 0.9.
		AdController.bannerView.FireAdLoaded ();
		Engine.Frame ();
		Assert.EndsWith ("banner shown", printed.ToString ().Trim ());
		Assert.Equal (0.9f, At (GameObject.Find ("Score")).y, 3);
	}

	[Fact]
	public void MenuIconsFollowTheTogglesAndTheBackKeyQuits () {
		Play ("MainMenuScene");
		GameObject menu = GameObject.Find ("MainMenu");
		Assert.Null (GameObject.Find ("Sound-Off(Clone)"));
		// ToggleSound swaps the on icon for the off clone after a frame. Toggling back and turning
		// vibration off stores 0 under the vibration key.
		menu.SendMessage ("ToggleSound");
		Engine.Frame ();
		Assert.Null (GameObject.Find ("Sound-On"));
		Assert.NotNull (GameObject.Find ("Sound-Off(Clone)"));
		menu.SendMessage ("ToggleSound");
		menu.SendMessage ("ToggleVibration");
		Engine.Frame ();
		Assert.NotNull (GameObject.Find ("Sound-On"));
		Assert.NotNull (GameObject.Find ("Vibration-Off(Clone)"));
		Assert.Equal (0, Prefs ("VIBRATION_KEY"));
		GameObject.Find ("MainMenuAudio").SendMessage ("StartSound");
		Assert.Contains ("sound start (volume 1)", printed.ToString ());
		// Escape in the menu quits the game.
		Engine.Key (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Engine.HasQuit);
	}

	[Fact]
	public void EverySoundIsSilentWhenSoundIsOff () {
		// With sound off, exactly four sounds play across the menu, help, a tapped cap and the
		// game over scene, all at volume 0.
		PlayerPrefs.SetInt ("SOUND_KEY", 0);
		Play ("MainMenuScene");
		GameObject.Find ("MainMenuAudio").SendMessage ("ClickSound");
		Play ("HelpScene");
		GameObject.Find ("HelpAudio").SendMessage ("ClickSound");
		GamePlayController play = Play ("GamePlayScene");
		Tap (Spawn (play.dotCap, 0.5f, 0.5f));
		Play ("GameOverScene");
		Assert.Equal (4, printed.ToString ().Split ("(volume 0)").Length - 1);
		Assert.DoesNotContain ("(volume 1)", printed.ToString ());
	}

	[Fact]
	public void HelpScreenClicks () {
		// With no sound key saved, the help click plays at full volume.
		Play ("HelpScene");
		GameObject.Find ("HelpAudio").SendMessage ("ClickSound");
		Assert.Contains ("sound click (volume 1)", printed.ToString ());
	}
}
