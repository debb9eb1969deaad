/*
 * Keeps the menu's sound and vibration icons in step with the SOUND_KEY and VIBRATION_KEY
 * preferences, which both default to on (1), and quits the application on Escape. The on icons are
 * found by name in Awake. The off icons are searched for each frame until a reference is held.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
	public static GameObject soundOff;

	public static GameObject soundOn;

	public static GameObject vibrationOff;

	public static GameObject vibrationOn;

	private void Awake()
	{
		MainMenuController.soundOn = GameObject.Find("Sound-On");
		MainMenuController.vibrationOn = GameObject.Find("Vibration-On");
	}

	private void Update()
	{
		if (MainMenuController.soundOff == null)
		{
			// The "(Clone)" name belongs to an instantiated copy, which may not exist yet when
			// Awake runs.
			MainMenuController.soundOff = GameObject.Find("Sound-Off(Clone)");
		}
		if (MainMenuController.vibrationOff == null)
		{
			MainMenuController.vibrationOff = GameObject.Find("Vibration-Off(Clone)");
		}
		if (PlayerPrefs.GetInt("SOUND_KEY", 1) == 1)
		{
			MainMenuController.soundOff.SetActive(false);
			MainMenuController.soundOn.SetActive(true);
		}
		else
		{
			MainMenuController.soundOff.SetActive(true);
			MainMenuController.soundOn.SetActive(false);
		}
		if (PlayerPrefs.GetInt("VIBRATION_KEY", 1) == 1)
		{
			MainMenuController.vibrationOff.SetActive(false);
			MainMenuController.vibrationOn.SetActive(true);
		}
		else
		{
			MainMenuController.vibrationOff.SetActive(true);
			MainMenuController.vibrationOn.SetActive(false);
		}
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	// The menu's icons call these as buttons; the icons and sounds follow the keys.
	public void ToggleSound()
	{
		// Any stored value other than 1 counts as off, so it is written back as 1, while a stored
		// 1 becomes 0.
		PlayerPrefs.SetInt("SOUND_KEY", (PlayerPrefs.GetInt("SOUND_KEY", 1) == 1) ? 0 : 1);
	}

	public void ToggleVibration()
	{
		PlayerPrefs.SetInt("VIBRATION_KEY", (PlayerPrefs.GetInt("VIBRATION_KEY", 1) == 1) ? 0 : 1);
	}
}
