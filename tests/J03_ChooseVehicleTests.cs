/*
 * Drives the item carousel. With the truck released, the vehicle menu shows three items and one
 * lock. A swipe snaps to an item, Select saves its index and closes the menu, and the scene menu
 * lists Desert and Hills. Cancel leaves both the saved index and the jeep as they were.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class J03_ChooseVehicleTests : GameTest
{
    [Fact]
    public void J03_TheCarouselSnapsToTheSwipedItemAndSelectSavesTheChoice()
    {
        LaunchToMenu();
        // vehicles1 set to 1 releases the truck, so one of the three items still shows the lock.
        PlayerPrefs.SetInt("vehicles1", 1);
        PlayerPrefs.SetInt("pro_user", 1);
        Launch(1.1f);
        Assert.Contains("Pro player", Texts());

        Do("MainMenuUI.ChangeVehicle");
        Transform content = Host.Active("Content").transform;
        Assert.Equal(3, content.childCount);
        Assert.Single(Object.FindObjectsOfType<UnityEngine.UI.Image>(), i => i.name == "Lock Image");
        Assert.Contains("Price: 20,000 coins", Texts());
        Do("swipe Carousel -200");
        Player.Run(1);
        // After a second of snapping, content rests at x 0 (to one decimal), the middle of three
        // items, which Select then saves as 1.
        Assert.Equal(0, content.localPosition.x, 1);
        Do("ItemSelectionMenu.Select");
        Assert.Equal(1, PlayerPrefs.GetInt("selected_vehicle"));
        Assert.Null(Find<ItemSelectionMenu>());

        Do("MainMenuUI.ChangeScene");
        Assert.Equal(new[] { "Desert", "Hills" }, Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == "Name").Select(t => t.text));
        Do("ItemSelectionMenu.Select");
        Assert.True(PlayerPrefs.HasKey("selected_scene"));

        // A relaunch turns the saved index 1 into the truck.
        Launch(1.1f);
        Assert.Equal("truck", VehicleSelection.selectedVehicle.vehicleTag);
    }

    [Fact]
    public void CancelKeepsTheOldChoice()
    {
        LaunchToMenu();
        Do("VehicleSelectionGUI.ChangeVehicle");
        // The swipe alone changes nothing saved; only Select would.
        Do("swipe Carousel -280");
        Do("ItemSelectionMenu.Cancel");
        Assert.Null(Find<ItemSelectionMenu>());
        Assert.Equal(0, PlayerPrefs.GetInt("selected_vehicle"));
        Assert.Equal("jeep", VehicleSelection.selectedVehicle.vehicleTag);
    }
}
