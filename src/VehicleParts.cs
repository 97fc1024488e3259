/*
 * Swappable vehicle attachments. Each Part shows either its defaultObj (choice 0) or one of its
 * prefabs, where choice n maps to prefabs[n-1]. A chosen prefab is instantiated once under the
 * vehicle root and is only toggled after that. Awake must pass the root transform to every part
 * before any swap.
 */
using UnityEngine;

public class VehicleParts : MonoBehaviour, ICustomizablePrefabs
{
	[System.Serializable]
	public class Part : CustomizablePrefab
	{
		public GameObject defaultObj;
		internal GameObject[] currentObjects;
		private Transform vehicle;

		internal void Awake (Transform vehicle)
		{
			this.vehicle = vehicle;
		}

		public override void SetPrefab (int newPrefab)
		{
			if (m_currentPrefab == newPrefab)
				return;

			if (currentObjects == null)
				currentObjects = new GameObject[prefabs.prefabs.Length];

			// Because of the one-slot offset, valid choices run from 0 to the prefab count: with 3
			// prefabs, 3 is accepted and 4 is rejected.
			if (newPrefab > currentObjects.Length) {
				Debug.LogError ("Index out of range.");
				return;
			}

			// Disable current.
			if (m_currentPrefab == 0) {
				if (defaultObj != null)
					defaultObj.SetActive (false);
			} else if (currentObjects [m_currentPrefab - 1] != null)
				currentObjects [m_currentPrefab - 1].SetActive (false);
		
			//Enable new.
			if (newPrefab == 0) {
				if (defaultObj != null)
					defaultObj.SetActive (true);
			} else if (currentObjects [newPrefab - 1] == null) {
				currentObjects [newPrefab - 1] = Object.Instantiate (prefabs.prefabs [newPrefab - 1].prefab as GameObject, vehicle.position, vehicle.rotation);
				currentObjects [newPrefab - 1].transform.SetParent (vehicle);
			} else
				currentObjects [newPrefab - 1].SetActive (true);

			m_currentPrefab = newPrefab;
		}

		public override int PrefabsCount ()
		{
			// One extra for the default object at choice 0.
			return prefabs.prefabs.Length + 1;
		}
	}

	public Part[] parts;

	void Awake ()
	{
		foreach (Part part in parts) {
			part.Awake (transform);
		}
	}

	public CustomizablePrefab[] GetParts ()
	{
		CustomizablePrefab[] partsArr = new CustomizablePrefab[parts.Length];
		for (int i = 0; i < partsArr.Length; i++) {
			partsArr [i] = parts [i];
		}

		return partsArr;
	}
}
