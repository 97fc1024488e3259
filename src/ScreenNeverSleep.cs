/*
 * Stops the screen from dimming, starting at Start; the setting is global.
 */
using UnityEngine;

public class ScreenNeverSleep : MonoBehaviour
{
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
