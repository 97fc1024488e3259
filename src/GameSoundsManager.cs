/*
 * Keeps a single, scene-persistent table of audio sources, each with a tag and a type of Sound or
 * Music. Awake restores the two volumes from PlayerPrefs, defaulting to 1, and applies them by
 * type. Callers play or stop sounds by tag, pause or resume all of them, and change a type's
 * volume, which is also saved.
 */
using UnityEngine;

public class GameSoundsManager : ComponentSingleton<GameSoundsManager>
{
	[System.Serializable]
	public class SoundSetting
	{
		public string tag;
		public AudioTypes type;
		public AudioSource sound;
	}

	public enum AudioTypes
	{
		Sound,
		Music
	}

	public SoundSetting[] sounds;
	public static float musicsVolume;
	public static float soundsVolume;

	void Awake()
	{
		// Any copy other than the surviving one is destroyed. The persisted object stays in the
		// cached static, so a copy in a later scene sees instance != this.
		if (instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		musicsVolume = PlayerPrefs.HasKey("musics_volume") ? PlayerPrefs.GetFloat("musics_volume") : 1;
		soundsVolume = PlayerPrefs.HasKey("sounds_volume") ? PlayerPrefs.GetFloat("sounds_volume") : 1;

		foreach (SoundSetting sound in sounds)
		{
			if (sound.type == AudioTypes.Music)
			{
				sound.sound.volume = musicsVolume;
			}
			else
			{
				sound.sound.volume = soundsVolume;
			}
		}
	}

	/// <summary>
	/// Linear search: the first entry with a matching tag wins. An unknown tag logs an error and
	/// returns null.
	/// </summary>
	private SoundSetting GetSound(string tag)
	{
		foreach (SoundSetting sound in sounds)
		{
			if (sound.tag == tag)
			{
				return sound;
			}
		}
		Debug.LogError("The tag \"" + tag + "\" do not exist.");
		return null;
	}

	public void PlaySound(string tag)
	{
		SoundSetting sound = GetSound(tag);
		if(sound != null)
		{
			// Plays the source's own clip as a one-shot.
			sound.sound.PlayOneShot(sound.sound.clip);
		}
	}

	public void StopSound(string tag)
	{
		// Like PlaySound, StopSound tolerates an unknown tag.
		AudioSource s = GetSound(tag)?.sound;
		if (s != null)
		{
			s.Stop();
		}
	}

	public void PauseSounds() 
	{
		foreach(SoundSetting sound in sounds)
		{
			if(sound.sound != null)
			{
				sound.sound.Pause();
			}
		}
	}

	public void ResumeSounds()
	{
		foreach (SoundSetting sound in sounds)
		{
			if (sound.sound != null)
			{
				sound.sound.UnPause();
			}
		}
	}

	/// <summary>
	/// Sets every source of that type, then stores the value so the next Awake restores it.
	/// </summary>
	public void SetVolume(AudioTypes type, float volume)
	{
		foreach (SoundSetting sound in sounds)
		{
			if(sound.type == type)
			{
				sound.sound.volume = volume;
			}
		}
		string key = type == AudioTypes.Music ? "musics_volume" : "sounds_volume";
		PlayerPrefs.SetFloat(key, volume);
	}
}
