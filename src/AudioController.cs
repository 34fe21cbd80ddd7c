/*
 * Collects the AudioSource components on the assigned object into static fields by their position,
 * so that other scripts can play sounds through static methods. The PlayerPrefs key "music", which
 * is set to 1 when it is missing, gates every play method. Update reads the key again each frame,
 * so a change made elsewhere takes effect at once. The stop methods are not gated.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public GameObject audioController;

	// SE: normal tapping sound
	public static AudioSource[] _audioSources;
	public static AudioSource tapSE;
	public static AudioSource terminationSE;
	public static AudioSource orbCollisionSE;
	public static AudioSource buttonTap;

	// BGM: background music
	public static AudioSource titleBgm;
	public static AudioSource gameBgm;
	public static AudioSource newBestBgm;

	public static int isMuted = 1;

	/// <summary>
	/// pause check
	/// </summary>
	public static bool _isPaused = false;
	public static int musicStat;

	private void Start() {
		// At least seven AudioSource components are needed, in the order assigned below. Fewer
		// components throw IndexOutOfRangeException.
		_audioSources = audioController.GetComponents<AudioSource> ();
		checkAudioStat ();
		titleBgm = _audioSources [0];
		gameBgm = _audioSources [1];
		terminationSE = _audioSources [2];
		tapSE = _audioSources [3];
		orbCollisionSE = _audioSources [4];
		buttonTap = _audioSources [5];
		newBestBgm = _audioSources [6];

		// The key is checked before this read, so the default of 1 only matters if the key is
		// deleted.
		musicStat = PlayerPrefs.GetInt ("music", 1);

		if (musicStat != 0) {
			titleBgm.Play ();
		}
	}

	private void Update() {
		_isPaused = BallController.getPauseStat ();
		musicStat = PlayerPrefs.GetInt ("music", 1);
	}

	private void checkAudioStat() {

		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt ("music", 1);
		}

	}

	/// <summary>
	/// Any nonzero musicStat counts as sound on, and only 0 silences the sound.
	/// </summary>
	public static void playTapSE() {
		if (musicStat != 0) {
			tapSE.Play();
		}
	}

	public static void playTerminateSE() {
		if (musicStat != 0) {
			terminationSE.Play();
		}
	}

	public static void playButtonSE() {
		if (musicStat != 0) {
			buttonTap.Play();
		}
	}

	public static void playOrbColSE() {
		if (musicStat != 0) {
			orbCollisionSE.Play ();
		}
	}

	public static void playTitleBgm() {
		if (musicStat != 0) {
			titleBgm.Play();
		}
	}

	public static void playGameBgm() {
		if (musicStat != 0) {
			gameBgm.Play();
		}
	}

	public static void playNewBestBgm() {
		if (musicStat != 0) {
			newBestBgm.Play();
		}
	}

	public static void stopTitleBgm() {
		// Stopping ignores musicStat, so the music still stops after sound has been turned off.
		if (titleBgm.isPlaying) {
			titleBgm.Stop ();
		}
	}

	public static void stopGameBgm() {
		if (gameBgm.isPlaying) {
			gameBgm.Stop();
		}
	}

	public static int getMuteStat() {
		return musicStat;
	}

}
