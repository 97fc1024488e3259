/*
 * Checks the money flow. The first run has 10,000, shown as "10,000", and adding 500 with
 * MoneySignal plays one coin sound and tints the image. Within three seconds the display counts to
 * 10,500 and turns white again, and the new balance outlives a relaunch.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class J02_MoneyTests : GameTest
{
    [Fact]
    public void J02_FirstRunBalanceIsKeptAndTheDisplayCountsUpWithSoundAndFlash()
    {
        LaunchToMenu();
        Assert.Equal(10000, GameManager.Money.money);
        Player.Frame();
        Assert.Equal("10,000", Host.Active("Money Text").GetComponent<UnityEngine.UI.Text>().text);

        AudioSource coins = Host.Active("coins_collect").GetComponent<AudioSource>();
        GameManager.Money.AddMoney(500);
        MoneyGUI.MoneySignal(Color.green);
        Player.Run(0.1f);
        Assert.Single(coins.oneShots);
        Assert.NotEqual(Color.white, MoneyGUI.instance.moneyImage.color);
        Player.Run(3);
        Assert.Equal("10,500", MoneyGUI.instance.moneyText.text);
        Assert.Equal(Color.white, MoneyGUI.instance.moneyImage.color);

        // A fresh launch reads the saved 10,500 back.
        Launch();
        Assert.Equal(10500, GameManager.Money.money);
    }
}
