/*
 * Tests for custom parts. Next previews the following roof, hiding the default roof and showing a
 * locked marker until bought. Buying selects the roof, charges 2000 and stores roofs0 as 1.
 * Previous and Select equip the default roof again. Closing the menu reverts a locked preview that
 * was not bought.
 */
using Example;
using UnityEngine;
using Xunit;

public class J19_CustomPartsTests : GarageTest
{
    [Fact]
    public void J19_NextPreviewsALockedPartToBuyAndSelectEquipsAReleasedOne()
    {
        ToGarage();
        Run("click customize", "click roof", "VehicleCustomMenu.Next");
        GameObject defaultRoof = VehicleSelection.instance.transform.Find("Roof").gameObject;
        Assert.False(defaultRoof.activeSelf);
        Assert.NotNull(Host.Active("Locked"));
        Run("VehicleCustomMenu.Buy", "BuyMenu.BuyClicked");
        // Money falls from 10000 to 8000, and the bought roof, index 1, is current.
        Assert.Equal((1, 8000, 1), (Roof.currentPrefab, GameManager.Money.money, PlayerPrefs.GetInt("roofs0")));

        Do("VehicleCustomMenu.Previous");
        Assert.True(defaultRoof.activeSelf);
        Assert.NotNull(Host.Active("SelectPart"));
        Run("VehicleCustomMenu.Select", "click performance");
        // After Select and leaving the menu, the default roof, index 0, stays equipped.
        Assert.Equal(0, Roof.currentPrefab);
        Assert.True(defaultRoof.activeSelf);
    }

    [Fact]
    public void ALockedPartPreviewedIsRevertedWhenTheMenuCloses()
    {
        ToGarage();
        Run("click customize", "click roof", "VehicleCustomMenu.Next");
        Assert.Equal(1, Roof.currentPrefab);
        Do("click paint");
        // Opening the paint menu reverts the previewed locked roof from index 1 to 0 and shows the
        // default roof.
        Assert.Equal(0, Roof.currentPrefab);
        Assert.True(VehicleSelection.instance.transform.Find("Roof").gameObject.activeSelf);
    }
}
