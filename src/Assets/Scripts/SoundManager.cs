/*
 * Adds two audio sources on Awake, one for music and one for effects, and plays through each only
 * while its flag is 1; the flags come from saved preferences and are 1 when never saved.
 * fadeOutMusic only marks a fade, which Update carries out by lowering the volume 0.05 a frame.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public int musicEnabled;
	public int sfxEnabled;

	public AudioClip buttonClickAudioClip;
	public AudioClip menuOpenAudioClip;
	public AudioClip switchAudioClip;
	public AudioClip transitionAudioClip;
	public AudioClip musicTitleAudioClip;
	public AudioClip titleStretchAudioClip;
	public AudioClip titleAppearAudioClip;
	public AudioClip dogStretchAudioClip;
	public AudioClip grabAudioClip;
	public AudioClip ralnozoSoundAudioClip;
	public AudioClip knifeHitAudioClip;
	public AudioClip flipTileAudioClip;
	public AudioClip finishAudioClip;
	public AudioClip gemsSpendAudioClip;

	public AudioSource musicSource;
	public AudioSource sfxSource;
	private bool fadingMusic;

	void Awake () {
		instance = this;
		musicSource = gameObject.AddComponent<AudioSource>();
		sfxSource = gameObject.AddComponent<AudioSource>();

		////music
		if(!PlayerPrefs.HasKey("music enabled")){
			musicEnabled = 1;
		}
		else{
			musicEnabled = PlayerPrefs.GetInt("music enabled");
		}

		////sound fx
		if(!PlayerPrefs.HasKey("sfx enabled")){
			sfxEnabled = 1;
		}
		else{
			sfxEnabled = PlayerPrefs.GetInt("sfx enabled");
		}
	}

	// the third argument is false at every call
	public void playSound (AudioClip clip, float volume, bool unused = false) {
		if (sfxEnabled == 1) {
			sfxSource.PlayOneShot(clip, volume);
		}
	}

	public void playMusic (AudioClip clip, float volume) {
		if (musicEnabled == 1) {
			// Cancels any fade in progress, so the new clip keeps the given volume.
			fadingMusic = false;
			musicSource.clip = clip;
			musicSource.volume = volume;
			musicSource.loop = true;
			musicSource.Play();
		}
	}

	public void fadeOutMusic () {
		// Fades only when something plays; from volume 1 the music stops after about 20 frames.
		fadingMusic = musicSource.isPlaying;
	}

	void Update () {
		if (fadingMusic) {
			musicSource.volume -= 0.05f;
			if (musicSource.volume <= 0) {
				musicSource.Stop();
				fadingMusic = false;
			}
		}
	}
}
