/*
 * Saves the chosen language (0 English, 1 Portuguese, 2 Spanish), sets the first_time_playing
 * flag, and loads vehicle_selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SetLanguageMenu : MonoBehaviour {

	public void SetLanguage(int l) {
		string[] langs = new string[] { "english", "portuguese", "spanish" };
		GameManager.Language.SetLanguage(langs[l]);
		PlayerPrefs.SetInt("first_time_playing", 1);
		SceneManager.LoadScene("vehicle_selection");
	}
}
