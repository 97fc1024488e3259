/*
 * Sets up the garage scene. Awake spawns the selected vehicle at vehiclePosition, freezes its X
 * movement, hooks a destroy callback and shows the garage GUI. The vehicle's current settings are
 * saved under its tag when the app pauses and when the vehicle object is destroyed.
 */
using UnityEngine;

public class VehicleGarage : MonoBehaviour {
  [SerializeField]
  public Vector2 vehiclePosition;

  public GameObject garageGUI;

  void Awake() {
    VehicleSelection.InstanceVehicle(vehiclePosition);

    VehicleSelection.instance.AddComponent<OnDestroyCall>().onDestroyCall = OnDestroySave;

    VehicleSelection.instance.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;

    garageGUI.SetActive(true);
  }

  void OnApplicationPause (bool value) {
    if (value == true) {
      SaveCurrentVehicle();
    }
  }

  void OnDestroySave(GameObject vehicleObj) {
    SaveCurrentVehicle();
  }

  public void SaveCurrentVehicle() {
    // Saves only when both a selected vehicle record and a spawned vehicle exist.
    if (VehicleSelection.selectedVehicle != null && VehicleSelection.instance != null) {
      VehicleSelection.selectedVehicle.settings = VehicleSaver.GetVehicleSettings(VehicleSelection.instance);
      VehicleSaver.SaveVehicle(VehicleSelection.selectedVehicle.settings, VehicleSelection.selectedVehicle.vehicleTag);
    }
  }

  public void LoadVehicleSelectionScene () {
    SceneLoader.LoadScene("vehicle_selection");
  }
}
