/*
 * In Awake, spawns the selected vehicle at vehiclePosition and gives its LandVehicleBehavior to
 * the controller UI; this is done before any Start reads VehicleSelection.instance.
 */
using UnityEngine;

public class VehicleInstance : MonoBehaviour
{
	public Transform vehiclePosition;
	public LandVehicleControllerUI vehicleController;

	private void Awake()
	{
		VehicleSelection.InstanceVehicle(vehiclePosition.position);
		vehicleController.vehicle = VehicleSelection.instance.GetComponent<LandVehicleBehavior>();
	}
}
