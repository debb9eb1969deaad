// The start: `dotnet run --project example -- SCENE` makes the scene, then plays the engine's part
// with the commands read from standard input, one a line, until the input ends or the game quits.
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;

static class Program {

	const string usage = "usage: wait S | tap X Y | swipe X1 Y1 X2 Y2 | key Escape | pause | resume | button OBJECT METHOD | ad banner|interstitial Loaded|FailedToLoad|Opened|Closed | show";

	static void Main (string[] args) {
		// With no argument the run starts in the main menu.
		Scenes.Start (args.Length > 0 ? args [0] : "MainMenuScene");
		// One frame runs before any input is read, so each built object's Awake and Start have run
		// when the first command arrives.
		Engine.Frame ();
		string line;
		// HasQuit is checked before each read, so once a command makes the game quit, no further
		// line is taken.
		while (!Engine.HasQuit && (line = System.Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !Command (words))
				System.Console.WriteLine (usage);
		}
	}

	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static bool Command (string[] w) {
		try {
			// The word and the word count together pick the case, so "tap 0.5 0.5" becomes "tap3".
			// A known command with the wrong number of words falls to default and prints the
			// usage.
			switch (w [0] + w.Length) {
			case "wait2":
				Engine.Run (Number (w [1]));
				return true;
			case "tap3":
				Engine.Down (Number (w [1]), Number (w [2]));
				Engine.Frame ();
				Engine.Up ();
				Engine.Frame ();
				return true;
			case "swipe5":
				float x = Number (w [1]), y = Number (w [2]), toX = Number (w [3]), toY = Number (w [4]);
				Engine.Down (x, y);
				Engine.Frame ();
				// Fifteen steps run, one frame each. Going from y 0.3 to 0.5, the first step is at
				// 0.3 + 0.2 * 1 / 15, about 0.313, so each collider crossed on the way gets
				// OnMouseEnter.
				for (int i = 1; i <= 15; i++) {
					Engine.Move (x + (toX - x) * i / 15f, y + (toY - y) * i / 15f);
					Engine.Frame ();
				}
				Engine.Up ();
				Engine.Frame ();
				return true;
			case "key2":
				Engine.Key ((KeyCode)System.Enum.Parse (typeof (KeyCode), w [1]));
				break;
			case "pause1":
			case "resume1":
				Engine.Pause (w [0] == "pause");
				break;
			case "button3":
				GameObject target = GameObject.Find (w [1]);
				if (target == null)
					return false;
				target.SendMessage (w [2]);
				break;
			case "ad3":
				IAdListener ad = w [1] == "banner" ? AdController.bannerView : w [1] == "interstitial" ? AdController.interstitialAd : null;
				if (ad == null || !new [] { "Loaded", "FailedToLoad", "Opened", "Closed" }.Contains (w [2]))
					return false;
				if (w [2] == "FailedToLoad")
					ad.FireAdFailedToLoad ("no fill");
				else
					typeof (IAdListener).GetMethod ("FireAd" + w [2]).Invoke (ad, null);
				break;
			case "show1":
				Show ();
				return true;
			default:
				return false;
			}
		} catch (System.FormatException) {
			return false;
		} catch (System.ArgumentException) {
			return false;
		}
		// Commands that only set engine state run one frame here so the game reacts. Wait, tap,
		// swipe and show have already returned.
		Engine.Frame ();
		return true;
	}

	// Each active object with its viewport position and its sprite or text.
	static void Show () {
		foreach (GameObject o in Engine.Objects.Where (o => o.activeInHierarchy)) {
			Vector3 at = Camera.main.WorldToViewportPoint (o.transform.position);
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer> ();
			TextMesh text = o.GetComponent<TextMesh> ();
			// Text wins over a sprite and is printed in quotes; an object with neither prints
			// nothing after its position.
			string looks = text != null ? "\"" + text.text + "\"" : sprite != null ? sprite.sprite.name : "";
			System.Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}) {3}", o.name, at.x, at.y, looks));
		}
	}
}
