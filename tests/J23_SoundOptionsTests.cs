/*
 * Tests for sounds and options. One GameSoundsManager plays the button click. The options sliders
 * set music and sound volumes on their sources, and a relaunch restores the saved values. Quit
 * sets the player's quit flag. An unknown sound tag logs an error and play goes on.
 */
using Example;
using UnityEngine;
using Xunit;

public class J23_SoundOptionsTests : GameTest
{
    [Fact]
    public void J23_OneSoundManagerPlaysClicksAndTheOptionsSaveTheVolumes()
    {
        LaunchToMenu();
        Assert.Single(Object.FindObjectsOfType<GameSoundsManager>());
        Do("click ChangeMap");
        Assert.Single(Host.Active("button_click").GetComponent<AudioSource>().oneShots);
        // The music slider starts at full volume, 1.
        Assert.Equal(1, Find<OptionsMenu>().musicVolumeSlider.value);

        Do("OptionsMenu.SetMusicVolume 0.5");
        Do("OptionsMenu.SetSoundVolume 0.3");
        Assert.Equal(0.5f, Host.Active("music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, Host.Active("vehicle_hit").GetComponent<AudioSource>().volume);

        // After relaunch, the sliders read back 0.5 and 0.3, and 0.3 is applied to other sound
        // sources too. The sound slider's minimum is 0.2.
        Launch(1.1f);
        OptionsMenu options = Find<OptionsMenu>();
        Assert.Equal(0.2f, options.soundsVolumeSlider.minValue);
        Assert.Equal(0.5f, options.musicVolumeSlider.value);
        Assert.Equal(0.3f, options.soundsVolumeSlider.value);
        Assert.Equal(0.3f, Host.Active("coins_collect").GetComponent<AudioSource>().volume);
        Do("click Quit");
        Assert.True(Player.quit);
    }

    [Fact]
    public void AnUnknownSoundTagIsLoggedAndTheGameGoesOn()
    {
        LaunchToMenu();
        GameSoundsManager.instance.PlaySound("horn");
        Assert.Contains("The tag \"horn\" do not exist.", errors.ToString());
    }
}
