/*
 * Drives the settings screen: Start copies the saved volumes, tutorial flag and language choice
 * into the UI, and Update then pushes both slider positions into the music and sound sources every
 * frame, mirroring them in the static volume fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingScript : MonoBehaviour {

	public AudioSource music;
	public AudioSource sound;
	public static float musicVolume;
	public static float soundVolume;

	public Sprite portugueseDisabled;
	public Sprite portugueseEnabled;

	public Toggle tutorialOn;

	// Use this for initialization
	void Start () {
		// GetFloat returns 0 for a missing key, so with nothing saved both sliders are set to 0.
		GameObject.Find ("MusicSlider").GetComponent<Slider> ().value = PlayerPrefs.GetFloat ("musicVolume");
		GameObject.Find ("SoundSlider").GetComponent<Slider> ().value = PlayerPrefs.GetFloat ("soundVolume");
		tutorialOn.isOn = PlayerPrefs.GetInt ("tutorialOn") == 1;
		// 1 means English; any other stored value, or none, shows Portuguese.
		if (PlayerPrefs.GetInt ("Language") == 1) {
			GameObject.Find ("languageButtonText").GetComponent<Text> ().text = "English";
			GameObject.Find("languageButton").GetComponent<Image>().sprite = portugueseDisabled;
		}
		else {
			GameObject.Find ("languageButtonText").GetComponent<Text> ().text = "Portuguese";
			GameObject.Find ("languageButton").GetComponent<Image> ().sprite = portugueseEnabled;
		}
		
	}

	// Update is called once per frame
	void Update () {
		// normalizedValue maps the slider into 0..1 of its range, e.g. value 5 on a 0–10 slider
		// gives 0.5.
		music.volume = GameObject.Find ("MusicSlider").GetComponent<Slider> ().normalizedValue;
		musicVolume = music.volume;
		sound.volume = GameObject.Find ("SoundSlider").GetComponent<Slider> ().normalizedValue;
		soundVolume = sound.volume;
	}

	public void setMusicVolume(float musicVolume){
		music.volume = musicVolume;
	}

	public void setSoundVolume(float soundVolume){
		sound.volume = soundVolume;

	}
}
