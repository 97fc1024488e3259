/// <summary>
/// Exposes swappable parts whose prefab choices VehicleSaver records and restores.
/// </summary>
public interface ICustomizablePrefabs {

	CustomizablePrefab[] GetParts ();
}
