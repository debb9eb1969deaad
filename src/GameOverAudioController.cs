using UnityEngine;

public class GameOverAudioController : MonoBehaviour {

	public static AudioSource audioSource;
	public AudioClip sizzle;
	public static GameOverAudioController gameOverAudioController;

	/// <summary>
	/// Ready in Awake, since GameOverController.Start plays the sizzle before any Update.
	/// </summary>
	void Awake () {
		gameOverAudioController = this;
		audioSource = GetComponent<AudioSource> ();
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		Update ();
	}

	void Update(){
		//sound off
		if (PlayerPrefs.GetInt ("SOUND_KEY", 1) == 1) {
			audioSource.volume = 1;
		} else {
			audioSource.volume = 0;
		}
	}

	public void SizzilingSound(){
		if (audioSource.isPlaying) {
			audioSource.Stop ();
		}
		audioSource.clip = sizzle;
		audioSource.Play ();
	}
}
