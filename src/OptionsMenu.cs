/*
 * Sets the volume sliders from GameSoundsManager with a floor of minVolume and forwards slider
 * changes. It switches the language by index, then reloads the current scene. It also quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsMenu : MonoBehaviour {
	public Slider musicVolumeSlider;
	public Slider soundsVolumeSlider;
	public float minVolume = .2f;

	// Use this for initialization
	void Start () {
		// minValue is set before value, so a stored volume below the floor is raised to it.
		musicVolumeSlider.minValue = minVolume;
		soundsVolumeSlider.minValue = minVolume;

		musicVolumeSlider.value = GameSoundsManager.musicsVolume;
		soundsVolumeSlider.value = GameSoundsManager.soundsVolume;
	}

	public void SetLanguage(int l) {
		// Index 0 is English, 1 Portuguese and 2 Spanish; any other index throws.
		string[] langs = new string[] { "english", "portuguese", "spanish" };
		GameManager.Language.SetLanguage(langs[l]);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void QuitGame() {
		Application.Quit();
	}

	public void SetMusicVolume(float value) {
		GameSoundsManager.instance.SetVolume(GameSoundsManager.AudioTypes.Music, value);
	}

	public void SetSoundVolume(float value) {
		GameSoundsManager.instance.SetVolume(GameSoundsManager.AudioTypes.Sound, value);
	}
}
