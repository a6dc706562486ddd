/*
 * Keeps the sound on/off state in PlayerPrefs and sets the button sprite to match. Start reads
 * "soundVolume": a positive value means sound is on, and zero mutes three sources found by name. A
 * missing key reads as 0, so a first run starts muted. toogleSoundButton mutes by saving the
 * current volume in "soundVolumePrevious" and storing 0. It unmutes by restoring that saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundLevels : MonoBehaviour {
	public AudioSource sound;
	public AudioSource soundSoap;
	public AudioSource score;
	public AudioClip winSound;
	public AudioClip loseSound;
	public Sprite soundDisabled;
	public Sprite soundEnabled;
	public bool soundEnabledBool;

	// Use this for initialization
	void Start () {
		float soundVolumeInicial = PlayerPrefs.GetFloat ("soundVolume");
		// A negative stored value matches neither branch, so soundEnabledBool keeps its Inspector
		// value.
		if (soundVolumeInicial > 0) {
			soundEnabledBool = true;
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = soundEnabled;

			PlayerPrefs.SetFloat ("soundVolumePrevious", 0);
		} else if (soundVolumeInicial == 0) {
			soundEnabledBool = false;
			GameObject.Find ("Camera").GetComponent<AudioSource> ().volume = 0;
			GameObject.Find ("Soapbars").GetComponent<AudioSource> ().volume = 0;
			GameObject.Find ("Score").GetComponent<AudioSource> ().volume = 0;
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = soundDisabled;
 
		}
	}
	// Update is called once per frame
	void Update () {
	}

	public void toogleSoundButton(){
		if (soundEnabledBool == false) {
            float soundVolumePrevious;
            // Example: muting at 0.8 saves 0.8 here, and unmuting restores 0.8. If the saved value
            // is not positive, it falls back to "soundVolume".
            if (PlayerPrefs.GetFloat ("soundVolumePrevious") > 0) {
                soundVolumePrevious = PlayerPrefs.GetFloat ("soundVolumePrevious");
            } else {
                soundVolumePrevious = PlayerPrefs.GetFloat("soundVolume");
            }
            sound.volume = soundVolumePrevious;
            soundSoap.volume = soundVolumePrevious;
            GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = soundEnabled;
			PlayerPrefs.SetFloat ("soundVolume", soundVolumePrevious);
			soundEnabledBool = true;
		} else {
			// Only sound.volume is saved, so both sources come back at the level of sound.
			PlayerPrefs.SetFloat ("soundVolumePrevious", sound.volume);
			PlayerPrefs.SetFloat ("soundVolume", 0);
			sound.volume = 0;
			soundSoap.volume = 0;
			GameObject.Find ("SoundButton").GetComponent<Image> ().sprite = soundDisabled;
			soundEnabledBool = false;
		}
	}

	/// <summary>
	/// PlayOneShot is scaled by the volume of sound, so the win and lose clips are silent while
	/// muted.
	/// </summary>
	public void playWinSound(){
		sound.PlayOneShot (winSound);
	}
	public void playLoseSound(){
		sound.PlayOneShot (loseSound);
	}

}
