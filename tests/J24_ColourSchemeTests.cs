/*
 * Checks that a non-pro player's Play button is white. After pro_user is set and the game
 * relaunched, every Image tagged ui_button takes the colour (1, 0.75, 0), while the title text
 * stays white. The garage's motor button gets the same colour.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J24_ColourSchemeTests : GameTest
{
    [Fact]
    public void J24_ProPlayersSeeTheSchemesColoursOnTaggedGraphics()
    {
        LaunchToMenu();
        Assert.Equal(Color.white, Host.Active("Play").GetComponent<Image>().color);

        PlayerPrefs.SetInt("pro_user", 1);
        Launch(1.1f);
        // Passing true also collects Images on inactive children.
        Image[] buttons = Host.Active("Canvas").GetComponentsInChildren<Image>(true).Where(i => i.tag == "ui_button").ToArray();
        Assert.Contains(buttons, b => b.name == "Play");
        Assert.All(buttons, b => Assert.Equal(new Color(1, 0.75f, 0, 1), b.color));
        Assert.Equal(Color.white, Host.Active("Title").GetComponent<Text>().color);

        Do("MainMenuUI.GoToGarage");
        Player.Run(0.2f);
        Do("click performance");
        Assert.Equal(new Color(1, 0.75f, 0, 1), Host.Active("motor").GetComponent<Image>().color);
    }
}
