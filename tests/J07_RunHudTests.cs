/*
 * Checks the run HUD. The time bar drains, the distance and the map's best are shown and saved,
 * and leaving pays out. Running out of time shows the too-late message, and the game over follows
 * five seconds later. Standing still shows "Too slow!" and ends the run, and a record paid at
 * pause is not paid again on exit.
 */
using UnityEngine;
using Xunit;

public class J07_RunHudTests : RunTest
{
    /// <summary>
    /// Game over counts as shown only while its menu object is active.
    /// </summary>
    bool GameOverShown { get { return Find<GameOver>().gameOverMenu.gameObject.activeSelf; } }

    [Fact]
    public void J07_TheTimeBarDrainsAndTheDistanceAndBestOfTheMapAreShownAndSaved()
    {
        StartRun();
        car.rigidbody.velocity = new Vector2(10, 0);
        car.transform.position += new Vector3(20, 0);
        Player.Run(6);
        Assert.InRange(hud.timeBar.bar.sizeDelta.x, 86, 89);
        Assert.Contains("20m / best: 20m", Texts());
        Assert.Equal(20, PlayerPrefs.GetFloat("desert_best_distance"));
        Assert.False(GameOverShown);
        Do("PauseMenu.Exit");
        // Exiting after 20 m pays 200 on top of the 10,000 start.
        Assert.Equal(10200, GameManager.Money.money);
    }

    [Fact]
    public void OutOfTimeShowsTooLateAndTheGameOverFiveSecondsLater()
    {
        StartRun();
        car.rigidbody.velocity = new Vector2(10, 0);
        // Moving keeps the too-slow end away, so only the timer runs out.
        Player.Run(60.5f);
        Assert.True(hud.tooLateMessage.gameObject.activeSelf);
        Assert.False(GameOverShown);
        Player.Run(5);
        Assert.True(GameOverShown);
    }

    [Fact]
    public void StandingStillShowsTooSlowAndEndsTheRun()
    {
        StartRun();
        // No velocity is given, so after four seconds the car counts as too slow.
        Player.Run(4);
        Assert.Contains("Too slow!", Texts());
        Assert.False(GameOverShown);
        Player.Run(6.5f);
        Assert.True(GameOverShown);
    }

    [Fact]
    public void ARecordIsPaidOnceThoughPauseAndDestroyBothPay()
    {
        StartRun();
        car.transform.position += new Vector3(20, 0);
        Player.Frame();
        Do("pause");
        // The pause alone has already paid the 200 for the 20 m.
        Assert.Equal(10200, GameManager.Money.money);
        Do("PauseMenu.Exit");
        Player.Run(0.5f);
        Assert.Equal("vehicle_selection", Player.activeScene);
        // Still 10,200 after leaving, so the pause payment was not repeated.
        Assert.Equal(10200, GameManager.Money.money);
    }
}
