/*
 * Tests for the game-over screen. Enabling it freezes time, hides the HUD and silences the engine.
 * It also shows a square screenshot with broken objects, record bonus and total money, and
 * Continue returns to vehicle selection at normal time. Sharing writes the screenshot as a PNG in
 * the test folder. It then starts an Android chooser whose send intent carries the file URI.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class J16_GameOverTests : RunTest
{
    [Fact]
    public void J16_GameOverStopsTheRunShowsTheSquareShotAndCoinsThenContinues()
    {
        StartRun();
        car.transform.position += new Vector3(20, 0);
        Player.Frame();
        Do("pause");
        Do("GameOver.Enable");
        GameOver over = Find<GameOver>();
        Assert.Equal(0, Time.timeScale);
        Assert.False(hud.gameObject.activeSelf);
        Assert.False(Sound("Engine Sound").isPlaying);
        // The camera has followed the vehicle's 20-unit move before game over.
        Assert.Equal(20, Camera.main.transform.position.x, 0);
        Assert.InRange(over.screenShotImage.texture.width, 600, 716);
        // Height must equal width, so the shot is square.
        Assert.Equal(over.screenShotImage.texture.width, over.screenShotImage.texture.height);
        // No objects broken, a 200 record bonus and a 200 total.
        Assert.Equal(new[] { "0", "200", "200" }, new[] { over.objectsBrokenText.text, over.recordBonusText.text, over.totalMoneyText.text });
        Assert.True(over.cameraShotEffectImage.gameObject.activeSelf);
        Player.Run(0.5f);
        // The camera-shot flash is hidden again within 0.5 s.
        Assert.False(over.cameraShotEffectImage.gameObject.activeSelf);

        Do("GameOver.Continue");
        Player.Run(0.5f);
        Assert.Equal("vehicle_selection", Player.activeScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ShareWritesThePngAndStartsTheChooserWithItsFileUri()
    {
        StartRun();
        Do("GameOver.Enable");
        Do("GameOver.ShareScreenshot");
        string png = Directory.GetFiles(folder, "*.png").Single();
        // A PNG stores the IHDR width as a big-endian 32-bit integer at byte 16, after the 8-byte
        // signature and the chunk's 4-byte length and 4-byte type. That value must equal the
        // texture width.
        Assert.Equal(Find<GameOver>().screenShotImage.texture.width, BinaryPrimitives.ReadInt32BigEndian(File.ReadAllBytes(png).AsSpan(16)));

        var start = AndroidJavaObject.currentActivity.calls.Last();
        Assert.Equal("startActivity", start.method);
        var chooser = (AndroidJavaObject)start.args[0];
        Assert.Equal("createChooser", chooser.origin.method);
        var intent = (AndroidJavaObject)chooser.origin.args[0];
        Assert.Contains(intent.calls, c => c.method == "setAction" && (string)c.args[0] == "ACTION_SEND");
        var uri = (AndroidJavaObject)intent.calls.Single(c => c.method == "putExtra").args[1];
        Assert.Equal("file://" + png, uri.origin.args[0]);
    }
}
