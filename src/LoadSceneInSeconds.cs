/*
 * After seconds, loads vehicle_selection, or language_selection if the first_time_playing key has
 * never been stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneInSeconds : MonoBehaviour
{
	public float seconds = 1;

	void Start()
	{
		// Called by its string name.
		Invoke("LoadScene", seconds);
	}

	private void LoadScene()
	{
		string scene = "vehicle_selection";
		if (!PlayerPrefs.HasKey("first_time_playing"))
		{
			scene = "language_selection";
		}
		SceneManager.LoadScene(scene);
	}
}
