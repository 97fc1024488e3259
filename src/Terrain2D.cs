/*
 * Holds settings for generating a 2D terrain and the stored results: points, pieces and pre-placed
 * objects. At runtime it spawns each stored object once the vehicle comes within 30 units of it on
 * x. It checks only the next index, so instanceObjects must be sorted by ascending x.
 */
using UnityEngine;

[AddComponentMenu("Miscellaneous/Terrain2D")]
public class Terrain2D : MonoBehaviour
{
	[System.Serializable]
	public class TerrainSettings
	{
		public Material material;
		public float height;
		public int CurveSmooth = 5;
		public float maxCurveError = 5.0f;
	}

	[System.Serializable]
	public class CapSettings
	{
		public Material material;
		public float offset;
		public bool build = true;
	}

	public class TerrainPiece
	{
		public Transform piece;
		public int start;
		public int end;
	}

	[System.Serializable]
	public class TerrainObject
	{
		public GameObject prefab;
		public float upOffset;
		public float ObjectSize = 1;
		public float startPos = 100;
		public int minGroupLength = 1;
		public int maxGroupLength = 1;
		public float groupIncrease = 1;
		public float minInterval = 30;
		public float maxInterval = 50;
		public float intervalIncrease = 1;
	}

	/// <summary>
	/// A prefab and the world position where it will be spawned.
	/// </summary>
	[System.Serializable]
	public class GameTerrainObject
	{
		public GameObject prefab;
		public Vector2 position;
	}

	[System.Serializable]
	public class GenerationSettings
	{
		public int width = 100;
		public int seed;
		public TerrainObject[] objects;
		public float hillsHeight = 3;
		public float minHillsInterval = 50;
		public float maxHillsInterval = 50;
		public float variation = 0.1f;
		public float increase = 1;
	}

	public bool splitTerrainMesh;
	public int pixelsForUnit = 100;
	public int piecesWidth = 100;

	public TerrainSettings terrainSettings;
	public CapSettings capSettings;

	public GenerationSettings generationSettings;

	/// <summary>
	/// Serialized but hidden in the inspector.
	/// </summary>
	[HideInInspector]
	public Vector2[] points;
	[HideInInspector]
	public TerrainPiece[] pieces;
	[HideInInspector]
	public GameTerrainObject[] instanceObjects;


	private Transform vehicle;
	private int nextObj;




	void Start()
	{
		// VehicleInstance fills this in its Awake, which runs before this Start.
		vehicle = VehicleSelection.instance.transform;
	}

	void Update()
	{
		if (nextObj >= instanceObjects.Length)
		{
			return;
		}
		// Spawns at most one object per frame. Example: with the vehicle at x = 100, an object at
		// 125 spawns because 130 ≥ 125.
		if (vehicle.position.x + 30 >= instanceObjects[nextObj].position.x)
		{
			Instantiate(instanceObjects[nextObj].prefab, instanceObjects[nextObj].position, Quaternion.identity);
			nextObj++;
		}
	}
}
