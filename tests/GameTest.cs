using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example host does, on a fresh data folder, and plays the host's part.
public abstract class GameTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter errors = new StringWriter();
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter oldError = Console.Error, oldOut = Console.Out;

    protected GameTest()
    {
        Console.SetError(errors);
        Console.SetOut(log);
        // The texts and numbers the tests expect are the English ones, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    protected void Launch(float seconds = 0)
    {
        Host.Start(folder);
        Player.Run(seconds);
    }

    // First launch done (language chosen), then a launch that lands on vehicle_selection.
    protected void LaunchToMenu()
    {
        Launch();
        PlayerPrefs.SetInt("first_time_playing", 1);
        Launch(1.1f);
        Assert.Equal("vehicle_selection", Player.activeScene);
    }

    protected void Do(string command)
    {
        Host.Command(command.Split(' '));
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static string[] Texts()
    {
        return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(t => t.text).ToArray();
    }

    public void Dispose()
    {
        // The game ends (its objects destroyed, their last writes made) before its folder goes.
        Player.Start(new System.Collections.Generic.Dictionary<string, Action> { ["end"] = () => { } }, "end", folder);
        Console.SetError(oldError);
        Console.SetOut(oldOut);
        try
        {
            Directory.Delete(folder, true);
        }
        catch (IOException) { }
        Assert.DoesNotContain("   at ", errors.ToString());
    }
}
