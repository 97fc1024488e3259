/*
 * Static registry of vehicles by tag that outlives scene loads. The first time a tag is selected,
 * its saved settings are loaded and cached with its prefab; later selections reuse that cached
 * entry. InstanceVehicle spawns the current selection, applies the cached settings and keeps the
 * spawned object in the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
	[System.Serializable]
	public class Vehicle
	{
		public string vehicleTag;
		public GameObject prefab;
		public VehicleSaver.VehicleSettings settings;

		public Vehicle(string vehicleTag, GameObject prefab)
		{
			this.vehicleTag = vehicleTag;
			this.prefab = prefab;
		}

		public Vehicle(string vehicleTag, GameObject prefab, VehicleSaver.VehicleSettings settings)
		{
			this.vehicleTag = vehicleTag;
			this.prefab = prefab;
			this.settings = settings;
		}
	}

	private static Dictionary<string, Vehicle> vehicles = new Dictionary<string, Vehicle>();
	private static Vehicle m_selectedVehicle;
	public static GameObject instance;

	public static Vehicle selectedVehicle
	{
		get
		{
			return m_selectedVehicle;
		}
	}

	public static void SetSelectedVehicle(string tag, GameObject vehiclePrefab)
	{
		// For a cached tag, the prefab argument is ignored.
		if (vehicles.ContainsKey(tag))
		{
			m_selectedVehicle = vehicles[tag];
		}
		else
		{
			// Settings load only the first time each tag is selected.
			m_selectedVehicle = new Vehicle(tag, vehiclePrefab, VehicleSaver.LoadVehicleSettings(tag));
			vehicles.Add(tag, m_selectedVehicle);
		}
	}

	public static void InstanceVehicle(Vector2 position)
	{
		// With nothing selected, nothing spawns and instance keeps its previous value.
		if (selectedVehicle == null)
		{
			return;
		}
		instance = Instantiate(selectedVehicle.prefab, position, Quaternion.identity);
		if (selectedVehicle.settings != null)
		{
			VehicleSaver.LoadSettingsToVehicle(selectedVehicle.settings, instance.transform);
		}
	}
}
