/*
 * One shared AudioSource plays the gameplay effects, and callers reach it through the static
 * instance that Start sets. Each play method stops any clip that is sounding before starting its
 * own, so a new effect cuts off the last one.
 */
using UnityEngine;

public class GamePlayAudioController : MonoBehaviour {

	public static AudioSource audioSource;
	public AudioClip[] popSound;
	public AudioClip explosion;
	public AudioClip buttinClick;
	public AudioClip outSound;
	public static GamePlayAudioController gamePlayAudioController;

	// Use this for initialization
	void Start () {
		gamePlayAudioController = this;
		audioSource = GetComponent<AudioSource> ();
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		audioSource.volume = 1;
	}

	void Update(){
		//sound off
		if (PlayerPrefs.GetInt ("SOUND_KEY", 1) == 1) {
			audioSource.volume = 1;
		} else {
			audioSource.volume = 0;
		}
	}

	public void PopSound(){
		// Random.Range with ints excludes the upper bound, so any of the pop clips can be picked.
		int randomCount = Random.Range (0, popSound.Length);
		if (audioSource.isPlaying) {
			audioSource.Stop ();
		}
		audioSource.clip = popSound [randomCount];
		audioSource.Play ();
	}

	public void ButtonClick(){
		if (audioSource.isPlaying) {
			audioSource.Stop ();
		}
		audioSource.clip = buttinClick;
		audioSource.Play ();
	}

	public void Explosion(){
		if (audioSource.isPlaying) {
			audioSource.Stop ();
		}
		audioSource.clip = explosion;
		audioSource.Play ();

	}

	public void OutSound(){
		if (audioSource.isPlaying) {
			audioSource.Stop ();
		}
		audioSource.clip = outSound;
		audioSource.Play ();
	}
}
