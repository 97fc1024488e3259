/*
 * Loads a scene in two steps. LoadScene stores the target in a static field and opens
 * scene_loader. A SceneLoader in that scene then starts loading the stored target asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Static, so the value survives the switch to scene_loader.
	/// </summary>
	private static string sceneName;

	public static void LoadScene(string sceneName)
	{
		SceneLoader.sceneName = sceneName;
		SceneManager.LoadScene("scene_loader");
	}

	void Start()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
		async.allowSceneActivation = true;
	}
}
