/*
 * Walks the pause menu. Pause sets timeScale to 0 and stops the engine sound, and Resume restores
 * both and hides the Resume text. Restart reloads the desert scene at normal time with a new
 * vehicle, and Exit leads to vehicle selection.
 */
using UnityEngine;
using Xunit;

public class J15_PauseTests : RunTest
{
    [Fact]
    public void J15_PauseStopsTimeAndSoundsResumeUndoesBothRestartReloadsExitLeaves()
    {
        StartRun();
        AudioSource engine = Sound("Engine Sound");
        Do("PauseMenu.Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(engine.isPlaying);
        Assert.Contains("Resume", Texts());
        Do("PauseMenu.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(engine.isPlaying);
        Assert.DoesNotContain("Resume", Texts());

        Do("PauseMenu.Pause");
        Do("PauseMenu.Restart");
        Player.Frame();
        Assert.Equal("desert", Player.activeScene);
        Assert.Equal(1, Time.timeScale);
        // The reload destroys the old vehicle, so car is fetched again before its engine sound is
        // checked.
        Assert.True(car == null);
        car = Find<NormalCarBehavior>();
        Assert.True(Sound("Engine Sound").isPlaying);

        Do("PauseMenu.Pause");
        Do("PauseMenu.Exit");
        Player.Run(0.5f);
        Assert.Equal("vehicle_selection", Player.activeScene);
    }
}
