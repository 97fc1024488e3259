/*
 * Checks how start-up handles language. The first launch lands on language_selection, and choosing
 * a language saves it and moves the menu texts into it. Later launches go straight to
 * vehicle_selection. With no saved language the system's UI culture picks one, and an unknown tag
 * or an unknown language is logged while the current table is kept.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class J01_StartUpTests : GameTest
{
    [Fact]
    public void J01_FirstLaunchAsksLanguageThenLaterLaunchesGoStraightToMenu()
    {
        // The UI culture decides a first launch's language, so the English title asserted below
        // depends on it.
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Launch(1.1f);
        Assert.Equal("language_selection", Player.activeScene);
        Assert.Contains("Choose your language", Texts());

        // Choice 1 gives the Portuguese menu, as the "Opções" check after the next frame shows.
        Do("SetLanguageMenu.SetLanguage 1");
        Assert.Equal("vehicle_selection", Player.activeScene);
        // Texts are read only after a frame, so the new language has reached the Text components.
        Player.Frame();
        Assert.Contains("Opções", Texts());

        Launch(1.1f);
        Assert.Equal("vehicle_selection", Player.activeScene);
        Assert.Contains("Opções", Texts());
        // Choice 2 here saves "spanish" under the language key and turns the menu text to
        // "Opciones".
        Do("OptionsMenu.SetLanguage 2");
        Player.Frame();
        Assert.Equal("spanish", PlayerPrefs.GetString("language"));
        Assert.Contains("Opciones", Texts());
    }

    [Theory]
    [InlineData("pt-BR", "Escolha seu idioma")]
    [InlineData("es-ES", "Elige tu idioma")]
    public void WithoutASavedLanguageTheSystemsLanguageIsUsed(string culture, string title)
    {
        // Only the UI culture changes per case; with no saved language its title must appear.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Launch(1.1f);
        Player.Frame();
        Assert.Contains(title, Texts());
    }

    [Fact]
    public void AnUnknownTagIsLoggedAndItsTextLeft()
    {
        LaunchToMenu();
        // A Text made with a tag missing from the table keeps the tag itself as its text, and the
        // frame after it logs the error.
        UnityEngine.UI.Text text = Example.Make.Text("Extra", Example.Make.Canvas("Extra Canvas"), "no_such_tag");
        Player.Frame();
        Assert.Equal("no_such_tag", text.text);
        Assert.Contains("The tag \"no_such_tag\" do not exist.", errors.ToString());
    }

    [Fact]
    public void ASavedLanguageThatTheFileLacksGivesWayToTheSystemsAndAnUnknownOneKeepsTheTable()
    {
        // The first plain launch writes the prefs, so the made-up language is saved over them
        // before the next launch reads it.
        Launch();
        PlayerPrefs.SetString("language", "klingon");
        Launch(1.1f);
        Player.Frame();
        Assert.Equal("english", GameManager.Language.currentLanguage);
        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Assert.Contains("Choose your language", Texts());
        Assert.Contains("The especified language do not exist.", errors.ToString());

        // Setting an unknown language at run time neither saves it nor drops the English table
        // already loaded.
        GameManager.Language.SetLanguage("klingon");
        Assert.Equal("english", PlayerPrefs.GetString("language"));
        Assert.Equal("Choose your language", GameManager.Language.GetString("choose_language"));
    }
}
