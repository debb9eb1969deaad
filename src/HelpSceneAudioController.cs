/*
 * Plays the help scene's button click through one shared AudioSource, and each frame mutes it when
 * the SOUND_KEY preference, which defaults to 1, is not 1.
 */
using UnityEngine;

public class HelpSceneAudioController : MonoBehaviour {
	public static AudioSource audioSource;
	
	public AudioClip buttonClick;
	public static HelpSceneAudioController helpSceneAudioController;
	// Use this for initialization
	void Start () {

		helpSceneAudioController = this;
		audioSource = GetComponent<AudioSource> ();
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		
		audioSource.volume = 1f;
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (PlayerPrefs.GetInt ("SOUND_KEY", 1) == 1) {
			audioSource.volume = 1f;
				} else {
			audioSource.volume = 0;
				}
		
	}
	
	
	/// <summary>
	/// Stopping first restarts the click from its beginning if one is still sounding.
	/// </summary>
	public void ClickSound(){

		if (audioSource.isPlaying) {
			audioSource.Stop();
				}
		audioSource.clip = buttonClick;
		audioSource.Play ();
	}
	
	
}
