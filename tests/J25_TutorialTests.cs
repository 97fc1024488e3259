/*
 * Walks the main-menu tutorial through its steps. It checks the first hint and its five
 * backgrounds, then taps the vehicle target, then taps the screen, and expects the tutorial to
 * close and a PlayerPrefs key to be stored. A relaunch then confirms the tutorial stays gone.
 */
using Example;
using UnityEngine;
using Xunit;

public class J25_TutorialTests : GameTest
{
    [Fact]
    public void J25_TheTutorialAdvancesOnTargetAndScreenTapsAndStaysDismissed()
    {
        LaunchToMenu();
        Assert.Contains("Tap here to choose your vehicle", Texts());
        Transform backgrounds = Host.Active("Backgrounds").transform;
        Assert.Equal(5, backgrounds.childCount);
        Assert.Equal(new Vector2(110, 50), ((RectTransform)backgrounds.GetChild(4)).sizeDelta);

        Do("click ChangeVehicle");
        Assert.Contains("Tap to continue", Texts());
        Assert.Contains("These are your coins: earn them on the road and buy new vehicles and maps", Texts());
        // Only this screen-wide tap, not the earlier target tap, closes the tutorial and writes
        // the key.
        Do("click ScreenTouch");
        Assert.Null(Find<TutorialGUI>());
        Assert.True(PlayerPrefs.HasKey("main_menu_tutorial"));

        Launch(1.1f);
        Assert.Null(Find<TutorialGUI>());
        Assert.DoesNotContain("Tap here to choose your vehicle", Texts());
    }
}
