/*
 * Keeps the main menu's chosen vehicle and scene indices in PlayerPrefs and opens
 * ItemSelectionMenu to change each one. Before leaving, it passes the chosen vehicle's tag and
 * prefab to VehicleSelection. It then loads either the garage or the scene named by the chosen
 * scene entry's tag.
 */
using UnityEngine;

public class MainMenuUI : MonoBehaviour {
	public BuyableObjectsCollection vehicles;
	public BuyableObjectsCollection scenes;

	public ItemSelectionMenu selectionMenu;

	public RectTransform proUserLabel;

	private int selectedVehicle;
	private int selectedScene;

	// Use this for initialization
	void Start () {
		// Missing keys read as 0, so a first launch uses the first vehicle and the first scene.
		selectedVehicle = PlayerPrefs.GetInt("selected_vehicle");
		selectedScene = PlayerPrefs.GetInt("selected_scene");

		if (PlayerPrefs.GetInt("pro_user") == 1) {
			proUserLabel.gameObject.SetActive(true);
		}
	}

	public void ChangeVehicle() {
		selectionMenu.EnableMenu(selectedVehicle, vehicles, OnVehicleSelected, ItemSelectionMenu.SelectionType.Selection);
	}

	/// <summary>
	/// Also runs on Cancel with the previous index, which rewrites the same value.
	/// </summary>
	private void OnVehicleSelected(int vehicle) {
		selectedVehicle = vehicle;
		PlayerPrefs.SetInt("selected_vehicle", selectedVehicle);
	}

	public void ChangeScene() {
		selectionMenu.EnableMenu(selectedScene, scenes, OnSceneSelected, ItemSelectionMenu.SelectionType.Selection);
	}

	private void OnSceneSelected(int scene) {
		selectedScene = scene;
		PlayerPrefs.SetInt("selected_scene", selectedScene);
	}

	public void GoToGarage() {
		VehicleSelection.SetSelectedVehicle(
			vehicles.prefabs[selectedVehicle].tag, 
			vehicles.prefabs[selectedVehicle].prefab as GameObject
		);
		SceneLoader.LoadScene("vehicle_garage");
	}

	public void PlayGame() {
		VehicleSelection.SetSelectedVehicle(
			vehicles.prefabs[selectedVehicle].tag,
			vehicles.prefabs[selectedVehicle].prefab as GameObject
		);
		SceneLoader.LoadScene(scenes.prefabs[selectedScene].tag);
	}
}
