/*
 * Holds menu references and a list of nested Vehicle entries (sprite, price, prefab); it has no
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionMenu : MonoBehaviour
{
	public static GameObject vehicle;
	public VehicleSelection vehicleSelection;
	public ItemSelectionMenu selectionMenu;
	/// <summary>
	/// Uses the nested Vehicle below, not VehicleSelection.Vehicle.
	/// </summary>
	public Vehicle[] vehicles;
	public GameObject addVehicleMenu;
	public GameObject[] buttonsToExit;
	public Text slotNameText;
	public Text vehicleNameText;
	private int currentVehicle;
	private CameraVehicleFocus camera;

	[System.Serializable]
	public class Vehicle
	{
		public Sprite image;
		public int price;
		public GameObject prefab;
	}
}
