/*
 * Shows a smoothed frame rate in the bottom-left corner; each GUI event moves the average 3%
 * toward the latest frame time.
 */
using UnityEngine;

public class FPSDebug : MonoBehaviour
{
	private float deltaTime;

	private void OnGUI()
	{
		deltaTime += (Time.deltaTime - deltaTime) * 0.03f;

		GUI.Label(new Rect(0, Screen.height - 30, 100, 30), string.Format("{0} fps", (1 / deltaTime).ToString("0")));

	}
}
