/*
 * Tests for the coins shop. It lists six prices. A paid purchase of pack 1 adds 2,000,000 coins,
 * sets pro_user, shows a purchase message and a thank-you, then reloads vehicle selection with the
 * pro label. A purchase that is not paid shows the error and changes nothing. Restore only logs
 * that Android does not support it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class J21_CoinsShopTests : GameTest
{
    [Fact]
    public void J21_APaidPackAddsItsCoinsMakesThePlayerProThanksAndReloadsTheMenu()
    {
        LaunchToMenu();
        CoinsShopUI shop = Find<CoinsShopUI>();
        Assert.Equal(new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$15.99", "$31.99" }, shop.priceTexts.Select(t => t.text));

        // PayNextPurchase lets the following purchase succeed. The unpaid test does not call it,
        // and its purchase fails.
        UnityPurchasing.PayNextPurchase();
        Do("CoinsShopUI.BuyProduct 1");
        // 10000 starting coins plus 2,000,000 gives 2010000.
        Assert.Equal(2010000, GameManager.Money.money);
        Assert.Equal(1, PlayerPrefs.GetInt("pro_user"));
        Assert.Contains("Coins purchased", Texts());
        Assert.Contains("You purchased 2,000,000 coins", Texts());
        Do("MessageMenu.Ok");
        Assert.Contains("Thank you!", Texts());
        Do("MessageMenu.Ok");
        // Assert.False uses the Unity object's bool conversion, so the shop must already be
        // destroyed.
        Assert.False(shop);
        Player.Frame();
        Assert.Equal("vehicle_selection", Player.activeScene);
        Assert.Contains("Pro player", Texts());
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheErrorAndChangesNothing()
    {
        LaunchToMenu();
        Do("CoinsShopUI.BuyProduct 0");
        Assert.Contains("Purchase failed", Texts());
        Assert.Equal(10000, GameManager.Money.money);
        Assert.False(PlayerPrefs.HasKey("pro_user"));
    }

    [Fact]
    public void RestoreIsNotSupportedOnAndroid()
    {
        LaunchToMenu();
        Do("CoinsShopUI.RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log.ToString());
    }
}
