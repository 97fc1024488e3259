/*
 * GarageTest brings a launched game to the vehicle garage through the main menu. It also reads the
 * selected vehicle's paint pixels, performance settings and first customizable part. J17 checks
 * that leaving the garage writes vehicle_jeep.veh. The next garage visit must load the motor
 * level, roof and painted pixels back. A file whose leading version text differs is ignored,
 * leaving default settings.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The garage as a player reaches it from the main menu, and what the garage tests read of the vehicle.
public abstract class GarageTest : GameTest
{
    protected void ToGarage()
    {
        LaunchToMenu();
        Do("MainMenuUI.GoToGarage");
        Player.Run(0.2f);
        // Changing scenes takes 0.2 s of run time before the scene name is checked.
        Assert.Equal("vehicle_garage", Player.activeScene);
    }

    protected void Run(params string[] commands)
    {
        foreach (string c in commands)
            Do(c);
    }

    protected static Color32[] Pixels()
    {
        // Reads the texture of the first PaintableSprite found.
        return Find<PaintableSprite>().texture.GetPixels32();
    }

    protected static VehicleBehavior.PerformanceSetting Setting(string tag)
    {
        return VehicleSelection.instance.GetComponent<VehicleBehavior>().GetPerformanceSettings()[tag];
    }

    protected static CustomizablePrefab Roof
    {
        // The roof is taken to be the first entry of parts.
        get { return VehicleSelection.instance.GetComponent<VehicleParts>().parts[0]; }
    }
}

public class J17_GarageSaveTests : GarageTest
{
    [Fact]
    public void J17_LeavingTheGarageSavesTheVehicleAndTheNextLaunchLoadsItBack()
    {
        ToGarage();
        // In the garage the vehicle holds its brake and its body is frozen in x.
        Assert.True(Find<LandVehicleBehavior>().breaking);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX, VehicleSelection.instance.GetComponent<Rigidbody2D>().constraints);
        // Buys motor level 1, the next roof and paint, then paints one touch in the middle of the
        // screen.
        Run("click performance", "click motor", "VehiclePerformanceMenu.RightButtonClicked", "BuyMenu.BuyClicked",
            "click customize", "click roof", "VehicleCustomMenu.Next", "VehicleCustomMenu.Buy", "BuyMenu.BuyClicked",
            "click paint", "VehiclePaintMenu.ReleasePaint", "BuyMenu.BuyClicked", "touch 640 432", "release", "pause");
        string file = Path.Combine(folder, "vehicle_jeep.veh");
        Assert.True(File.Exists(file));
        // The file is deleted so the next check shows that LoadVehicleSelectionScene writes it
        // again.
        File.Delete(file);
        Color32[] painted = Pixels();
        Do("VehicleGarage.LoadVehicleSelectionScene");
        Player.Run(0.2f);
        Assert.True(File.Exists(file));

        ToGarage();
        Assert.Equal(1, Setting("motor").currentLevel);
        Assert.Equal(1, Roof.currentPrefab);
        Assert.Equal(painted, Pixels());
        // Index 16 * 64 + 32 is row 16, column 32, if rows are 64 pixels wide. That pixel ends up
        // opaque white.
        Assert.Equal(new Color32(255, 255, 255, 255), painted[16 * 64 + 32]);
    }

    [Fact]
    public void AFileOfAnotherVersionIsIgnored()
    {
        Launch();
        // The file holds the bytes of "vt1.1" followed by 12 zero bytes. Loading must leave
        // settings null and the motor at level 0.
        File.WriteAllBytes(Path.Combine(folder, "vehicle_jeep.veh"), VehicleSaver.StringBytes("vt1.1").Concat(new byte[12]).ToArray());
        ToGarage();
        Assert.Null(VehicleSelection.selectedVehicle.settings);
        Assert.Equal(0, Setting("motor").currentLevel);
    }
}
