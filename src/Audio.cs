/*
 * Awake puts this Audio in Instance; both sounds play only while PlayerPrefs key_sound is nonzero,
 * and an unset key reads 0.
 */
using UnityEngine;

public class Audio : MonoBehaviour {
	public static Audio Instance;
	public AudioSource pumpkingame1Sound;
	public AudioSource shootGunSound;

	void Awake () {
		Instance = this;
	}

	public void PlayPumpkingame1Sound () {
		if (PlayerPrefs.GetInt ("key_sound") != 0) {
			pumpkingame1Sound.Play ();
		}
	}
	public void PlayShootGunSound () {
		if (PlayerPrefs.GetInt ("key_sound") != 0) {
			shootGunSound.Play ();
		}
	}
}
