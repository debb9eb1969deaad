/*
 * Plays menu sound effects through one AudioSource, reached through static fields by other code.
 * It checks the SOUND_KEY preference every frame and mutes by setting the volume to zero rather
 * than by stopping playback.
 */
using UnityEngine;

public class MainMenuAudioController : MonoBehaviour
{
	public static AudioSource audioSource;

	public AudioClip buttonClick;

	public AudioClip startSound;

	public static MainMenuAudioController mainMenuAudioController;

	private void Start()
	{
		mainMenuAudioController = this;
		audioSource = base.GetComponent<AudioSource>();
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		audioSource.volume = 1f;
	}

	private void Update()
	{
		if (PlayerPrefs.GetInt("SOUND_KEY", 1) == 1)
		{
			audioSource.volume = 1f;
		}
		else
		{
			audioSource.volume = 0f;
		}
	}

	public void ClickSound()
	{
		// Stopping first means a new clip cuts off any clip still playing instead of being ignored
		// or overlapping.
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}
		audioSource.clip = this.buttonClick;
		audioSource.Play();
	}

	public void StartSound()
	{
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}
		audioSource.clip = this.startSound;
		audioSource.Play();
	}
}
