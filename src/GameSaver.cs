/*
 * Keeps named byte buffers in memory and writes every one of them into the settings folder
 * whenever the app pauses or quits.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class GameSaver : ComponentSingleton<GameSaver>
{
	private Dictionary<string, byte[]> files;

	void Awake()
	{
		files = new Dictionary<string, byte[]>();
		if (m_instance != null)
		{

			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationQuit()
	{
		// Quitting runs the same flush as pausing.
		OnApplicationPause();
	}

	void OnApplicationPause()
	{
		foreach (KeyValuePair<string, byte[]> file in files)
		{
			// Writes each entry to folder/name. Entries are never removed, so every buffer is
			// rewritten on each flush.
			File.WriteAllBytes(string.Format("{0}/{1}", GameManager.Utils.settingsFolderPath, file.Key), file.Value);
		}
	}

	/// <summary>
	/// Adding a name that already exists replaces its bytes.
	/// </summary>
	public void AddFile(string fileName, byte[] bytes)
	{
		if (files.ContainsKey(fileName))
		{
			files[fileName] = bytes;
		}
		else
		{
			files.Add(fileName, bytes);
		}
	}

}
