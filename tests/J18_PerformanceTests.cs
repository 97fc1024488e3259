/*
 * Tests for the garage performance menu. Five settings are listed. Right on an unreleased level
 * opens a buy menu at that level's price, and buying raises both the current and released level
 * and charges the money. Left steps down a level. Right on an already released level steps up for
 * free. The tests also cover a purchase with too little money, the left limit at level 0, and how
 * wheels and tires levels reach the wheel joints.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class J18_PerformanceTests : GarageTest
{
    [Fact]
    public void J18_RightBuysTheNextLevelThenStepsUpAReleasedOneAndLeftStepsDown()
    {
        ToGarage();
        Do("click performance");
        Transform buttons = Find<VehiclePerformanceMenu>().buttonsParent;
        Assert.Equal(new[] { "motor", "breaks", "suspensions", "tires", "wheels" }, Enumerable.Range(0, buttons.childCount).Select(i => buttons.GetChild(i).name));
        // The level bar background is 50 wide and the filled part 10 after one level, which
        // matches 10 per level of five.
        Assert.Equal(50, ((RectTransform)buttons.Find("motor/Level Bar/Background")).sizeDelta.x);
        Run("click motor", "VehiclePerformanceMenu.RightButtonClicked");
        Assert.Contains("Price: $ 2,000", Texts());
        Do("BuyMenu.BuyClicked");
        VehicleBehavior.PerformanceSetting motor = Setting("motor");
        // Money drops from 10000 to 8000 for the $2,000 level.
        Assert.Equal((1, 1, 8000), (motor.currentLevel, motor.levelRealeased, GameManager.Money.money));
        Assert.Contains("Level: 1/5", Texts());
        Assert.Equal(10, ((RectTransform)buttons.Find("motor/Level Bar/Main")).sizeDelta.x);

        Do("VehiclePerformanceMenu.LeftButtonClicked");
        Assert.Equal(0, motor.currentLevel);
        // Stepping back up to released level 1 charges nothing and opens no buy menu.
        Do("VehiclePerformanceMenu.RightButtonClicked");
        Assert.Equal((1, 8000), (motor.currentLevel, GameManager.Money.money));
        Assert.Null(Find<BuyMenu>());
    }

    [Fact]
    public void ALevelBoughtWithTooLittleMoneyIsNotRaised()
    {
        ToGarage();
        // 1000 left cannot pay the 2000 price, so the level and money stay unchanged and the coins
        // shop panel opens.
        GameManager.Money.AddMoney(-9000);
        Run("click performance", "click motor", "VehiclePerformanceMenu.RightButtonClicked", "BuyMenu.BuyClicked");
        Assert.Equal((0, 1000), (Setting("motor").currentLevel, GameManager.Money.money));
        Assert.NotNull(Host.Active("Coins Shop Panel"));
    }

    [Fact]
    public void LeftAtLevelZeroDoesNothing()
    {
        ToGarage();
        Run("click performance", "click motor", "VehiclePerformanceMenu.LeftButtonClicked");
        // At level 0 the left button is not interactable and the level stays 0/5.
        Assert.False(Find<VehiclePerformanceMenu>().settingMenu.leftButton.interactable);
        Assert.Equal(0, Setting("motor").currentLevel);
        Assert.Contains("Level: 0/5", Texts());
    }

    [Fact]
    public void TheWheelsTakeTheWheelsSuspensionAndTiresLevels()
    {
        ToGarage();
        Run("click performance", "click wheels", "VehiclePerformanceMenu.RightButtonClicked", "BuyMenu.BuyClicked",
            "click tires", "VehiclePerformanceMenu.RightButtonClicked", "BuyMenu.BuyClicked");
        // After one wheels level and one tires level, the first wheel is scaled 1.2 and anchored
        // at y -0.58. Its suspension frequency is 4 and its friction 0.6, each checked to 4
        // decimal places.
        WheelJoint2D joint = VehicleSelection.instance.GetComponent<WheelsBehavior>().wheels[0].wheelJoint;
        Assert.Equal(1.2f, joint.connectedBody.transform.localScale.x, 4);
        Assert.Equal(-0.58f, joint.anchor.y, 4);
        Assert.Equal(4f, joint.suspension.frequency, 4);
        Assert.Equal(0.6f, joint.connectedBody.GetComponent<CircleCollider2D>().sharedMaterial.friction, 4);
        GameObject prefab = (GameObject)Host.Vehicles().prefabs[0].prefab;
        // The prefab's collider still has friction 0.4, so the change does not reach the prefab's
        // material.
        Assert.Equal(0.4f, prefab.GetComponentsInChildren<CircleCollider2D>()[0].sharedMaterial.friction, 4);
    }
}
