/*
 * Pauses the game by zeroing Time.timeScale and pausing every AudioSource found, and resumes by
 * reversing both. Restart and Exit restore time and audio before loading, because timeScale
 * carries over into the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

	private void PauseAllSounds() {
		AudioSource[] sounds = FindObjectsOfType<AudioSource>();
		foreach (AudioSource s in sounds) {
			s.Pause();
		}
	}

	private void ResumeAllSounds() {
		AudioSource[] sounds = FindObjectsOfType<AudioSource>();
		foreach (AudioSource s in sounds) {
			s.UnPause();
		}
	}

	public void Pause() {
		gameObject.SetActive(true);
		Time.timeScale = 0;
		PauseAllSounds();
	}

	public void Resume() {
		gameObject.SetActive(false);
		Time.timeScale = 1;
		ResumeAllSounds();
	}

	public void Restart() {
		ResumeAllSounds();
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void Exit() {
		ResumeAllSounds();
		Time.timeScale = 1;
		SceneLoader.LoadScene("vehicle_selection");
	}
}
