/*
 * A component whose Start and Update methods are empty.
 */
using UnityEngine;

public class TimeSpotInstancer : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
