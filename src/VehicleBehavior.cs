/*
 * Abstract vehicle base that exposes named upgrade settings and maps the level of each setting to
 * a multiplier.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class VehicleBehavior : MonoBehaviour
{
	[System.Serializable]
	public class PerformanceSetting
	{
		public bool use;
		public int startPrice = 10000;
		[System.NonSerialized]
		public int currentLevel;
		[System.NonSerialized]
		public int levelRealeased;
		[Range(1,5)]
		public int limitLevel = 5;
	}

	public abstract Dictionary<string, PerformanceSetting> GetPerformanceSettings ();

	public abstract void UpdatePerformanceSettings ();

	protected float SettingValue(PerformanceSetting setting)
	{
		if (!setting.use)
			return 1;
		
		// Level 0 maps to 0.5 and level 5 to 1.0; for example, level 3 gives 0.5 + 0.3 = 0.8. An
		// unused setting gives 1.
		return 0.5f + setting.currentLevel / 5f / 2;
	}
}
