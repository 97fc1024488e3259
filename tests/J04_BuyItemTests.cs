/*
 * Checks buying from the item menu. SelectVehicle opens the vehicle carousel, swipes by dx and
 * selects, and a locked item then shows its buy menu. A purchase takes the price, releases the
 * item and selects it. Too little money flashes the money image red and opens the coins shop, and
 * an item past a locked one is refused.
 */
using Example;
using UnityEngine;
using Xunit;

public class J04_BuyItemTests : GameTest
{
    void SelectVehicle(int dx)
    {
        Do("MainMenuUI.ChangeVehicle");
        Do("swipe Carousel " + dx);
        Do("ItemSelectionMenu.Select");
    }

    [Fact]
    public void J04_BuyingTakesTheMoneyReleasesAndSelectsTheItem()
    {
        LaunchToMenu();
        // A swipe of -280 lands on the truck, priced 5,000, the item J03 releases through
        // vehicles1.
        SelectVehicle(-280);
        Assert.Contains("Truck", Texts());
        Assert.Contains("Price: $ 5,000", Texts());
        Do("BuyMenu.BuyClicked");
        // 10,000 minus the truck's 5,000 leaves 5,000.
        Assert.Equal(5000, GameManager.Money.money);
        Assert.Equal(1, PlayerPrefs.GetInt("vehicles1"));
        Assert.Equal(1, PlayerPrefs.GetInt("selected_vehicle"));
        Assert.Null(Find<ItemSelectionMenu>());

        Launch(1.1f);
        Do("MainMenuUI.ChangeVehicle");
        // With the truck bought, the menu lists only the next item's 20,000 price.
        Assert.Contains("Price: 20,000 coins", Texts());
        Assert.DoesNotContain("Price: 5,000 coins", Texts());
    }

    [Fact]
    public void TooLittleMoneyFlashesRedOpensTheCoinsShopAndReleasesNothing()
    {
        LaunchToMenu();
        // This leaves 1,000, under the truck's 5,000 price, so the purchase must fail.
        GameManager.Money.AddMoney(-9000);
        SelectVehicle(-280);
        Do("BuyMenu.BuyClicked");
        Player.Frame();
        Assert.Equal(1000, GameManager.Money.money);
        Assert.Equal(0, PlayerPrefs.GetInt("vehicles1"));
        Assert.True(Host.Active("Coins Shop Panel"));
        Assert.Contains("$0.99", Texts());
        Assert.NotNull(Find<ItemSelectionMenu>());
        Color c = MoneyGUI.instance.moneyImage.color;
        // Red above green shows the money image was flashed red.
        Assert.True(c.g < c.r);
    }

    [Fact]
    public void ALockedItemAfterALockedOneAsksToReleaseThePreviousFirst()
    {
        LaunchToMenu();
        // A swipe of -560 passes the still-locked truck to the third item, so no buy menu opens
        // and no money moves.
        SelectVehicle(-560);
        Assert.Contains("Buy the previous item first.", Texts());
        Assert.Null(Find<BuyMenu>());
        Assert.Equal(10000, GameManager.Money.money);
    }
}
