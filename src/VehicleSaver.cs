/*
 * Captures a vehicle's customisation into VehicleSettings: performance levels, the chosen prefab
 * for each customisable part, and painted textures. It writes these to a binary .veh file named
 * after vehicleTag in the settings folder, reads them back, and applies them to a vehicle. Saving
 * runs GetVehicleSettings and then SaveVehicle; restoring runs LoadVehicleSettings and then
 * LoadSettingsToVehicle. Every string is stored as a 4-byte length followed by its UTF-8 bytes,
 * and every section begins with a 4-byte count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;

public class VehicleSaver : MonoBehaviour
{
	/// <summary>
	/// Plain copy of a setting's two levels, detached from the live VehicleBehavior.
	/// </summary>
	public class PerformanceSetting
	{
		public int currentLevel;
		public int levelRealeased = 1;

		public PerformanceSetting(int levelRealeased, int currentLevel)
		{
			this.levelRealeased = levelRealeased;
			this.currentLevel = currentLevel;
		}
	}

	public class VehicleSettings
	{
		public Dictionary<string, PerformanceSetting> performanceSettings;
		public Dictionary<string, int> currentPrefabs;
		public Dictionary<string, Texture2D> textures;

		public VehicleSettings()
		{
			performanceSettings = new Dictionary<string, PerformanceSetting> ();
			currentPrefabs = new Dictionary<string, int>();
			textures = new Dictionary<string, Texture2D>();
		}
	}

	/// <summary>
	/// Overload that fills a fresh VehicleSettings.
	/// </summary>
	public static VehicleSettings GetVehicleSettings(GameObject vehicle)
	{
		VehicleSettings settings = new VehicleSettings ();
		GetVehicleSettings (vehicle, settings);
		return settings;
	}

	/// <summary>
	/// Each dictionary is cleared before it is refilled, so a reused settings object holds only
	/// this vehicle's state.
	/// </summary>
	public static void GetVehicleSettings(GameObject vehicle, VehicleSettings settings)
	{
		settings.performanceSettings.Clear ();
		VehicleBehavior behavior = vehicle.GetComponent<VehicleBehavior> ();
		Dictionary<string, VehicleBehavior.PerformanceSetting> behaviorSettings = behavior.GetPerformanceSettings();
		foreach (KeyValuePair<string, VehicleBehavior.PerformanceSetting> value in behaviorSettings) {
			settings.performanceSettings.Add (value.Key, new PerformanceSetting (value.Value.levelRealeased, value.Value.currentLevel));
		}

		settings.currentPrefabs.Clear ();
		ICustomizablePrefabs[] prefabsComponents = vehicle.GetComponents<ICustomizablePrefabs> ();
		for (int i = 0; i < prefabsComponents.Length; i++) {
			CustomizablePrefab[] prefabsParts = prefabsComponents [i].GetParts ();
			for (int j = 0; j < prefabsParts.Length; j++) {
				// Tags from every ICustomizablePrefabs component share one dictionary, and
				// Dictionary.Add throws if a tag repeats.
				settings.currentPrefabs.Add (prefabsParts [j].tag, prefabsParts [j].currentPrefab);
			}
		}

		settings.textures.Clear ();
		PaintableSprite[] sprites = vehicle.GetComponentsInChildren<PaintableSprite> ();
		for (int i = 0; i < sprites.Length; i++) {
			// Keyed by the PaintableSprite's own tag field; the value is the sprite's current
			// texture object.
			settings.textures.Add (sprites [i].tag, sprites [i].texture);
		}
	}

	public static void SaveVehicle (VehicleSettings settings, string vehicleTag)
	{
		List<byte> data = new List<byte> ();
		// Format header. This 5-character string takes 9 bytes: a length of 5, then the text.
		data.AddRange (StringBytes ("vt1.2"));

		data.AddRange (BitConverter.GetBytes (settings.performanceSettings.Count));
		foreach (KeyValuePair<string, PerformanceSetting> value in settings.performanceSettings) {
			data.AddRange (StringBytes (value.Key));
			// levelRealeased is written before currentLevel, which matches the constructor
			// argument order that LoadVehicleSettings relies on.
			data.AddRange (BitConverter.GetBytes (value.Value.levelRealeased));
			data.AddRange (BitConverter.GetBytes (value.Value.currentLevel));
		}

		data.AddRange (BitConverter.GetBytes (settings.currentPrefabs.Count));

		foreach (KeyValuePair<string, int> value in settings.currentPrefabs) {
			data.AddRange (StringBytes (value.Key));
			data.AddRange (BitConverter.GetBytes (value.Value));
		}

		data.AddRange (BitConverter.GetBytes (settings.textures.Count));
		foreach (KeyValuePair<string, Texture2D> value in settings.textures) {
			data.AddRange (StringBytes (value.Key));

			byte[] tData = value.Value.EncodeToPNG ();
			// The PNG bytes are length-prefixed so the reader knows how many bytes to consume.
			data.AddRange (BitConverter.GetBytes (tData.Length));
			data.AddRange (tData);
		}


		string path = string.Format ("{0}/vehicle_{1}.veh", GameManager.Utils.settingsFolderPath, vehicleTag);
		File.WriteAllBytes (path, data.ToArray());
	}

	public static VehicleSettings LoadVehicleSettings (string vehicleTag)
	{
		string path = string.Format ("{0}/vehicle_{1}.veh", GameManager.Utils.settingsFolderPath, vehicleTag);
		// A missing file logs an error and returns null; a version mismatch below also returns
		// null.
		if (!File.Exists (path)) {
			Debug.LogError ("Settings for " + vehicleTag + " didn't exist.");
			return null;
		}
		// Read whole into memory, so a corrupt file that makes a read throw is not left open.
		MemoryStream file = new MemoryStream (File.ReadAllBytes (path));
		BinaryReader reader = new BinaryReader (file);
		VehicleSettings settings = new VehicleSettings ();
		string version = ReadString (reader);

		if (version != "vt1.2") {
			file.Close ();
			return null;
		}

		int perfSettingsCount = reader.ReadInt32 ();
		for (int i = 0; i < perfSettingsCount; i++) {
			// C# evaluates arguments left to right, so the key, levelRealeased and currentLevel
			// are read in the same order SaveVehicle wrote them.
			settings.performanceSettings.Add (ReadString (reader), new PerformanceSetting (reader.ReadInt32 (), reader.ReadInt32 ()));
		}

		int currentPrefabsCount = reader.ReadInt32 ();

		for (int i = 0; i < currentPrefabsCount; i++) {
			settings.currentPrefabs.Add (ReadString (reader), reader.ReadInt32 ());
		}

		int texturesCount = reader.ReadInt32 ();

		for (int i = 0; i < texturesCount; i++) {
			string key = ReadString (reader);

			int length = reader.ReadInt32 ();
			// A zero-length entry is skipped; since there are no bytes to read, the stream stays
			// aligned for the next key.
			if (length > 0) {
				// The 2x2 size is a placeholder, because LoadImage resizes the texture to match
				// the decoded image.
				Texture2D texture = new Texture2D (2, 2);
				texture.LoadImage (reader.ReadBytes (length));
				settings.textures.Add (key, texture);
			}
		}
		file.Close ();
		Debug.Log ("Vehicle " + vehicleTag + " Loaded.");
		return settings;
	}

	public static void LoadSettingsToVehicle (VehicleSettings settings, Transform vehicle)
	{
		VehicleBehavior behavior = vehicle.GetComponent<VehicleBehavior> ();
		Dictionary<string, VehicleBehavior.PerformanceSetting> behaviorSettings = behavior.GetPerformanceSettings();
		// Only settings found both on the vehicle and in the save are copied; the others keep
		// their current levels.
		foreach (KeyValuePair<string, VehicleBehavior.PerformanceSetting> value in behaviorSettings) {
			if (!settings.performanceSettings.ContainsKey (value.Key))
				continue;
			value.Value.levelRealeased = settings.performanceSettings [value.Key].levelRealeased;
			value.Value.currentLevel = settings.performanceSettings [value.Key].currentLevel;
		}
		behavior.UpdatePerformanceSettings ();

		ICustomizablePrefabs[] prefabsComponents = vehicle.GetComponents<ICustomizablePrefabs> ();

		List<CustomizablePrefab> toPrefabs = new List<CustomizablePrefab> ();
		foreach (ICustomizablePrefabs prefabComponent in prefabsComponents) {
			toPrefabs.AddRange (prefabComponent.GetParts ());
		}

		// Parts from every ICustomizablePrefabs component are matched by tag, and parts with no
		// saved choice are left as they are.
		foreach (CustomizablePrefab prefab in toPrefabs) {
			if (!settings.currentPrefabs.ContainsKey (prefab.tag))
				continue;
			prefab.SetPrefab (settings.currentPrefabs [prefab.tag]);
		}

		PaintableSprite[] sprites = vehicle.GetComponentsInChildren<PaintableSprite> ();
		foreach (PaintableSprite sprite in sprites) {
			if (!settings.textures.ContainsKey (sprite.tag))
				continue;
			Texture2D tex = settings.textures [sprite.tag];
			// SetTexture replaces the sprite with one built from the loaded texture.
			sprite.SetTexture (tex);
		}
	}

	/// <summary>
	/// Encodes a string as a 4-byte length in BitConverter's byte order, followed by its UTF-8
	/// bytes; ReadString reverses this.
	/// </summary>
	public static byte[] StringBytes (string value)
	{
		List<byte> valueBytes = new List<byte> ();
		byte[] byteVal = Encoding.UTF8.GetBytes (value);
		valueBytes.AddRange (BitConverter.GetBytes (byteVal.Length));
		valueBytes.AddRange (byteVal);
		return valueBytes.ToArray ();
	}

	public static string ReadString (BinaryReader reader)
	{
		int length = reader.ReadInt32 ();
		// The length counts bytes, not characters, so multi-byte characters round-trip.
		return Encoding.UTF8.GetString (reader.ReadBytes (length));
	}
}
