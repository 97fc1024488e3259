/*
 * RunTest's StartRun saves the vehicle index, relaunches to the menu, presses Play and plays half
 * a second, then keeps the HUD and the placed car. Sound looks for an audio object under the car
 * first and otherwise takes the active object of that name. J05 checks that a saved motor level
 * and roof prefab reach the placed jeep, that the HUD gets that car, and that nitro is hidden.
 */
using Example;
using UnityEngine;
using Xunit;

// A run on the first map: from the menu through scene_loader, with the HUD and the placed vehicle at hand.
public abstract class RunTest : GameTest
{
    protected LandVehicleControllerUI hud;
    protected NormalCarBehavior car;

    protected void StartRun(int vehicle = 0)
    {
        LaunchToMenu();
        // The index is saved before the relaunch, so that launch already uses it.
        PlayerPrefs.SetInt("selected_vehicle", vehicle);
        Launch(1.1f);
        // PlayGame passes through scene_loader; half a second later the desert map is running.
        Do("MainMenuUI.PlayGame");
        Player.Run(0.5f);
        hud = Find<LandVehicleControllerUI>();
        car = Find<NormalCarBehavior>();
    }

    protected AudioSource Sound(string name)
    {
        return (car.transform.Find(name) ?? Host.Active(name).transform).GetComponent<AudioSource>();
    }
}

public class J05_StartRunTests : RunTest
{
    [Fact]
    public void J05_PlayGamePlacesTheChosenVehicleWithItsSavedSettingsAndHandsItToTheHud()
    {
        LaunchToMenu();
        var saved = new VehicleSaver.VehicleSettings();
        // PerformanceSetting(3, 2): the test then reads 2 back as the motor's currentLevel.
        saved.performanceSettings["motor"] = new VehicleSaver.PerformanceSetting(3, 2);
        // Roof prefab 1 shows up as the currentPrefab of the car's first part.
        saved.currentPrefabs["roof"] = 1;
        VehicleSaver.SaveVehicle(saved, "jeep");
        Launch(1.1f);
        Do("MainMenuUI.PlayGame");
        Assert.Equal("scene_loader", Player.activeScene);
        Player.Run(0.5f);

        Assert.Equal("desert", Player.activeScene);
        hud = Find<LandVehicleControllerUI>();
        Assert.Same(VehicleSelection.instance.GetComponent<NormalCarBehavior>(), hud.vehicle);
        // The placed car stands at height 0.3 on the map, to three decimals.
        Assert.Equal(0.3f, hud.vehicle.transform.position.y, 3);
        Assert.Equal(2, hud.vehicle.performanceSettings.motor.currentLevel);
        Assert.Equal(1, hud.vehicle.GetComponent<VehicleParts>().parts[0].currentPrefab);
        Assert.False(hud.nitroButton.gameObject.activeSelf);
        Assert.False(hud.nitroBar.root.gameObject.activeSelf);
        Assert.Contains("Accelerate", Texts());
    }
}
