// The engine's part: each scene's objects as the scripts expect them (the scenes themselves are
// engine data), with blank placeholder clips and sprites.
using GoogleMobileAds.Api;
using UnityEngine;

public static class Scenes {

	// The first scene also holds the ads object, before all else.
	public static void Start (string scene) {
		// Builders go into a dictionary keyed by scene name, so calling Start again just replaces
		// them.
		Engine.Register ("MainMenuScene", MainMenu);
		Engine.Register ("GamePlayScene", GamePlay);
		Engine.Register ("GameOverScene", GameOver);
		Engine.Register ("HelpScene", Help);
		// Reset runs first, so objects, timers and time left from an earlier Start are gone before
		// the new ads object and scene are made.
		Engine.Reset ();
		new GameObject ("Ads").AddComponent<AdController> ();
		Engine.Build (scene);
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Viewport x and y run from 0 to 1 across the screen, and z is the distance from the camera at
	/// world z -10. So z 9 gives world z -1, the background's 11 gives 1, and the pause panel's 5
	/// gives -5; a tap goes to the lowest z under it.
	/// </summary>
	static GameObject Show (string name, string sprite, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (x, y, z));
		// Without a sprite no SpriteRenderer is added, which Program.Show prints as an empty look.
		if (sprite != null)
			o.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = sprite };
		return o;
	}

	static TextMesh Text (string name, float x, float y) {
		GameObject o = new GameObject (name);
		o.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (x, y, 9f));
		return o.AddComponent<TextMesh> ();
	}

	/// <summary>
	/// A prefab sits at the screen centre, world (0, 0, 0). Asset takes it out of the live objects,
	/// so it is never updated, found or hit; only its Instantiate clones take part.
	/// </summary>
	static GameObject Prefab (string name, string sprite, bool collider) {
		GameObject o = Show (name, sprite, 0.5f, 0.5f, 10f);
		if (collider)
			o.AddComponent<Collider2D> ();
		Engine.Asset (o);
		return o;
	}

	/// <summary>
	/// The AudioSource sits beside the controller so the controller can fetch it with GetComponent,
	/// as GameOverAudioController does in Awake.
	/// </summary>
	static T Audio<T> (string name) where T : MonoBehaviour, new () {
		GameObject o = new GameObject (name);
		o.AddComponent<AudioSource> ();
		return o.AddComponent<T> ();
	}

	static void MainMenu () {
		Show ("Sound-On", "sound on", 0.3f, 0.2f, 9f);
		Show ("Vibration-On", "vibration on", 0.7f, 0.2f, 9f);
		// Each off icon is a clone placed on its on icon's spot, so the two share one position.
		Object.Instantiate (Prefab ("Sound-Off", "sound off", false), Camera.main.ViewportToWorldPoint (new Vector3 (0.3f, 0.2f, 9f)), Quaternion.identity);
		Object.Instantiate (Prefab ("Vibration-Off", "vibration off", false), Camera.main.ViewportToWorldPoint (new Vector3 (0.7f, 0.2f, 9f)), Quaternion.identity);
		new GameObject ("MainMenu").AddComponent<MainMenuController> ();
		MainMenuAudioController audio = Audio<MainMenuAudioController> ("MainMenuAudio");
		audio.buttonClick = Clip ("click");
		audio.startSound = Clip ("start");
	}

	static void GamePlay () {
		GamePlayAudioController audio = Audio<GamePlayAudioController> ("GamePlayAudio");
		audio.popSound = new AudioClip[] { Clip ("pop1"), Clip ("pop2") };
		audio.explosion = Clip ("explosion");
		audio.buttinClick = Clip ("click");
		audio.outSound = Clip ("out");
		Show ("Environment", "background", 0.5f, 0.5f, 11f).AddComponent<ShakeTheEnvironment> ();
		Show ("PausePanel", "pause panel", 0.5f, 0.5f, 5f);

		// All four cap kinds share the same burst sprites and the same explosion prefab.
		Sprite[] burst = { new Sprite { name = "burst1" }, new Sprite { name = "burst2" } };
		GameObject explosion = Prefab ("Explosion", "explosion", false);
		// Caps get colliders so they can be tapped, swiped and can trigger on each other; the rows
		// and the life icon get none.
		GameObject dotCap = Prefab ("DotCap", "cap", true);
		DotCap dot = dotCap.AddComponent<DotCap> ();
		dot.burst = burst;
		dot.explosion = explosion;
		GameObject wrongCap = Prefab ("WrongCap", "burning cap", true);
		WrongDotCap wrongDot = wrongCap.AddComponent<WrongDotCap> ();
		wrongDot.burst = burst;
		wrongDot.explosion = explosion;
		GameObject rollCap = Prefab ("RollCap", "cap", true);
		RollCaps roll = rollCap.AddComponent<RollCaps> ();
		roll.burst = burst;
		roll.explosion = explosion;
		GameObject wrongRollCap = Prefab ("WrongRollCap", "burning cap", true);
		WrongRollCap wrongRoll = wrongRollCap.AddComponent<WrongRollCap> ();
		wrongRoll.burst = burst;
		wrongRoll.explosion = explosion;

		GameObject rollCapVertical = Prefab ("RollCapVertical", null, false);
		RollCapVertical vertical = rollCapVertical.AddComponent<RollCapVertical> ();
		// Both row prefabs use the same good and burning roll caps for their first and following
		// caps.
		vertical.startCap = vertical.midCap = rollCap;
		vertical.wrongCapStart = vertical.wrongCapMid = wrongRollCap;
		GameObject rollCapHorizontal = Prefab ("RollCapHorizontal", null, false);
		// The row is turned -90 degrees about z. By the stub's Translate, a move of (0, d, 0)
		// along the row's own axes becomes (d, 0, 0) in the world.
		rollCapHorizontal.transform.rotation = Quaternion.Euler (0f, 0f, -90f);
		RollCapHorizontal horizontal = rollCapHorizontal.AddComponent<RollCapHorizontal> ();
		horizontal.startCap = horizontal.midCap = rollCap;
		horizontal.wrongCapStart = horizontal.wrongCapMid = wrongRollCap;
		GameObject life = Prefab ("Life", "life", false);
		life.AddComponent<LifeScript> ();

		GamePlayController play = new GameObject ("GamePlay").AddComponent<GamePlayController> ();
		play.dotCap = dotCap;
		play.wrongCap = wrongCap;
		play.rollCapVertical = rollCapVertical;
		play.rollCapHorizontal = rollCapHorizontal;
		play.lifeObjects = life;
		play.scoreText = Text ("Score", 0.98f, 0.98f);
		// The controller gets the score text both as the TextMesh and as its object.
		play.scoreTextObject = play.scoreText.gameObject;
	}

	static void GameOver () {
		Audio<GameOverAudioController> ("GameOverAudio").sizzle = Clip ("sizzle");
		Show ("Hand", "burned hand", 0.5f, 0.6f, 9f);
		Show ("Caps", "wasted caps", 0.5f, 0.6f, 9f);
		GameOverController over = new GameObject ("GameOver").AddComponent<GameOverController> ();
		// Score and BestScore sit below the hand and caps pictures, which share one spot.
		over.score = Text ("Score", 0.5f, 0.4f);
		over.highScore = Text ("BestScore", 0.5f, 0.3f);
	}

	static void Help () {
		Show ("Help", "help", 0.5f, 0.5f, 9f);
		Audio<HelpSceneAudioController> ("HelpAudio").buttonClick = Clip ("click");
	}
}
