/*
 * Static index of the selected vehicle, starting at 0.
 */
using UnityEngine;

public sealed class VehicleSelector
{
	public static int currentVechicle = 0;
}
