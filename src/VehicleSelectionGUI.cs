/*
 * Restores the saved vehicle index at Start, opens the item menu on request and saves the chosen
 * index. Reading vehicles.prefabs also sets BuyableObjectsCollection.current to this collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionGUI : MonoBehaviour
{
	public BuyableObjectsCollection vehicles;
	public ItemSelectionMenu selectionMenu;
	private int selected;

	void Start()
	{
		// An unset key reads as 0, the first vehicle. A stored index must stay inside prefabs.
		selected = PlayerPrefs.GetInt("selected_vehicle");
		VehicleSelection.SetSelectedVehicle(vehicles.prefabs[selected].tag, vehicles.prefabs[selected].prefab as GameObject);
	}

	public void ChangeVehicle()
	{
		// OnItemSelected receives the chosen index.
		selectionMenu.EnableMenu(selected, vehicles, OnItemSelected, ItemSelectionMenu.SelectionType.Selection);
	}

	private void OnItemSelected(int vehicle)
	{
		VehicleSelection.SetSelectedVehicle(vehicles.prefabs[vehicle].tag, vehicles.prefabs[vehicle].prefab as GameObject);
		PlayerPrefs.SetInt("selected_vehicle", vehicle);
		selected = vehicle;
	}
}
