/*
 * Runs several small behaviours in one session. Sleep is disabled at launch, and saver files reach
 * disk only on pause or quit, not on a plain frame. A stalled garage load lets the test see the
 * rotated loading icon, the gray-then-white signal fade and a stamped texture. Leaving the garage
 * writes a vehicle file, and play shows an fps label.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J26_SmallBehavioursTests : GameTest
{
    [Fact]
    public void J26_IconStepsScreenStaysOnSignalBlinksStampLandsFpsShowsDestroyCallSavesAndFilesWaitForPauseOrQuit()
    {
        Screen.sleepTimeout = 0;
        LaunchToMenu();
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        string saved = Path.Combine(folder, "saved.bin");
        GameSaver.instance.AddFile("saved.bin", new byte[] { 1 });
        // A queued file must survive a frame unwritten.
        Player.Frame();
        Assert.False(File.Exists(saved));
        Do("pause");
        Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(saved));

        Do("MainMenuUI.GoToGarage");
        SceneLoader loader = Find<SceneLoader>();
        loader.enabled = false; // a slow load: scene_loader stays up
        Player.Run(0.14f);
        Assert.Equal(315, Find<LoadingIcon>().transform.localEulerAngles.z, 2);
        Graphic loading = Find<ImageColorSignal>().image;
        Assert.Equal(Color.gray, loading.crossFadeTarget);
        RenderTexture stamped = (RenderTexture)Find<TexturePainterTest>().GetComponent<Renderer>().material.mainTexture;
        // With rows of 512 pixels, index 256 * 512 + 256 is row 256, column 256, where red is
        // expected; index 0 keeps the default colour.
        Assert.Equal(new Color32(255, 0, 0, 255), stamped.pixels[256 * 512 + 256]);
        Assert.Equal(new Color32(), stamped.pixels[0]);
        Player.Run(0.5f);
        Assert.Equal(Color.white, loading.crossFadeTarget);
        loader.enabled = true;
        Player.Run(0.2f);

        Assert.NotNull(VehicleSelection.instance.GetComponent<OnDestroyCall>());
        Do("VehicleGarage.LoadVehicleSelectionScene");
        Player.Run(0.2f);
        Assert.True(File.Exists(Path.Combine(folder, "vehicle_jeep.veh")));
        Do("MainMenuUI.PlayGame");
        Player.Run(4);
        Assert.Contains("50 fps", GUI.labels);

        GameSaver.instance.AddFile("saved.bin", new byte[] { 2 });
        Do("quit");
        Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(saved));
    }
}
