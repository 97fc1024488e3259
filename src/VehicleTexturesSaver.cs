/*
 * Holds a vehicle reference; its Save method has an empty body.
 */
using UnityEngine;

public class VehicleTexturesSaver : MonoBehaviour
{
	public GameObject vehicle;


	public void Save()
	{
	}
}
