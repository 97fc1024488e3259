/*
 * Abstract vehicle base that exposes named performance settings and a hook to reapply them.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class VehicleBase : MonoBehaviour
{
	[System.Serializable]
	public class PerformanceSetting
	{
		public int startPrice;
		/// <summary>
		/// Levels are runtime state and are not stored with the scene or prefab.
		/// </summary>
		[System.NonSerialized]
		public int currentLevel;
		[System.NonSerialized]
		public int levelRealeased;
		[Range(1,5)]
		public int limitLevel = 5;
	}

	public abstract Dictionary<string, PerformanceSetting> GetPerformanceSettings ();

	public abstract void UpdatePerformanceSettings ();

}
