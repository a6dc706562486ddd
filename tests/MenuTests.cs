/*
 * Each test starts MainMenu through Game.Start and drives it with click, slider, toggle and key
 * commands. It checks which canvases can be found, button states, sprites, texts, AudioSource
 * volumes and saved settings. Game.Start with fresh false keeps the settings file, so it stands
 * for the next launch. Game.Do fails a test when a command returns a message; the last test calls
 * Program.Do itself to read those messages.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The jobs of the MainMenu scene, M1 to M7 in JOBS.md.
public class MenuTests
{
    /// <summary>
    /// Child 1 of a level button holds its star image; a null sprite means the level has no stars.
    /// </summary>
    static Image Star(int level) => GameObject.Find("level" + level).transform.GetChild(1).GetComponent<Image>();

    [Fact]
    public void M1_ScreensOpenAndBackReturns_EachClickSounds_MusicPlaysFromTheStart()
    {
        Game.Start();
        // The music starts at 0.5, the default music volume checked in M7.
        Assert.Contains("Music plays music at volume 0.5", Engine.events);
        Game.Do("click Play");
        Assert.NotNull(GameObject.Find("levelCanvas"));
        Assert.Null(GameObject.Find("mainMenuCanvas"));
        Game.Do("click Back", "click Settings");
        Assert.NotNull(GameObject.Find("settingCanvas"));
        Game.Do("click Back");
        Assert.NotNull(GameObject.Find("mainMenuCanvas"));
        // The four clicks each give one click sound; Game.Start cleared the events first, so none
        // come from an earlier test.
        Assert.Equal(4, Engine.events.Count(e => e == "Click plays click at volume 1"));
    }

    [Fact]
    public void M2_LevelButtonsShowBestStars_AndOnlyTheLevelAfterAStarredOneOpens()
    {
        Game.Start();
        PlayerPrefs.SetInt("level1Stars", 3);
        PlayerPrefs.SetInt("level2Stars", 1);
        Game.Do("click Play");
        Assert.Equal("star3", Star(1).sprite.name);
        Assert.Equal("star1", Star(2).sprite.name);
        Assert.Null(Star(3).sprite);
        // level3 is open because level2 has a star, while level4 stays shut because level3 has
        // none.
        Assert.True(Game.Find<Button>("level3").interactable);
        Assert.False(Game.Find<Button>("level4").interactable);
        // Clicking the shut level4 leaves the level list on screen.
        Game.Do("click level4");
        Assert.NotNull(GameObject.Find("levelCanvas"));
    }

    [Fact]
    public void M3_ALevelButtonLoadsTheLevel_AfterTheInfoScreenWhenTheTutorialIsOn()
    {
        Game.Start();
        Game.Do("click Play", "click level1");
        Assert.NotNull(GameObject.Find("Info"));
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Game.Do("click Play");
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
        // With the tutorial off and the settings kept, a level button loads the level without the
        // info screen.
        PlayerPrefs.SetInt("tutorialOn", 0);
        Game.Start(fresh: false);
        Game.Do("click Play", "click level1");
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void M4_SlidersSetTheVolumes_BackSavesThemAndTheTutorial_TheNextStartReadsThemBack()
    {
        Game.Start();
        Game.Do("click Settings", "slider MusicSlider 0.2", "slider SoundSlider 0.7");
        Assert.Equal(0.2f, Game.Find<AudioSource>("Music").volume);
        // The Click source follows the sound slider.
        Assert.Equal(0.7f, Game.Find<AudioSource>("Click").volume);
        Game.Do("toggle Tutorial off", "click Back");
        // The values are read back only because Back saved them before this restart.
        Game.Start(fresh: false);
        Assert.Equal(0.2f, Game.Find<AudioSource>("Music").volume);
        Assert.Equal(0.7f, Game.Find<AudioSource>("Click").volume);
        Game.Do("click Settings");
        Assert.Equal(0.2f, Game.Find<Slider>("MusicSlider").value);
        Assert.False(Game.Find<Toggle>("Tutorial").isOn);
        Game.Do("click Back", "click Play", "click level1");
        Assert.Equal("level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void M5_TheLanguageButtonSwitchesAndSavesTheLanguage_TheLevelHudFollows()
    {
        Game.Start();
        Game.Do("click Settings", "click languageButton");
        Assert.Equal("English", Game.Text("languageButtonText"));
        Assert.Equal("portugueseDisabled", Game.Find<Image>("languageButton").sprite.name);
        Assert.Equal("Language", Game.Text("languageText"));
        // Language 1 is English and 0 Portuguese; the button shows the Portuguese-disabled sprite
        // while English is on.
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Game.Start(fresh: false);
        Assert.Equal("Play", Game.Text("BtPlayText"));
        Game.Do("click Settings");
        Assert.Equal("English", Game.Text("languageButtonText"));
        Game.Do("click Back");
        Game.Level1();
        Game.Do("click PauseButton");
        Assert.StartsWith("Score: ", Game.Text("scoreText"));
        Assert.Equal("Resume", Game.Text("btResumeText"));
        Assert.Equal("Reload", Game.Text("btReloadText"));
        Game.Do("click btMenu", "click Back", "click Settings", "click languageButton");
        Assert.Equal("Portuguese", Game.Text("languageButtonText"));
        Assert.Equal("Idioma", Game.Text("languageText"));
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void M6_ExitOrEscapeEndsTheGame()
    {
        Game.Start();
        Game.Do("click Exit");
        Assert.True(Engine.quit);
        // Program.Start sets quit back to false, so the escape case is checked from a running
        // game.
        Game.Start();
        Game.Do("key escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void M7_DefaultsAreWrittenOnlyAtTheFirstStart()
    {
        Game.Start();
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialOn"));
        PlayerPrefs.SetFloat("musicVolume", 0.3f);
        Game.Start(fresh: false);
        // 0.3 set after the first start survives the next start, so the defaults are not written
        // again.
        Assert.Equal(0.3f, Game.Find<AudioSource>("Music").volume);
    }

    [Fact]
    public void TheExampleSaysWhatItDoesNotKnowAndGoesOn()
    {
        Game.Start();
        // Program.Do returns these messages instead of throwing, and the following click still
        // works.
        Assert.StartsWith("Unknown command", Program.Do("jump"));
        Assert.StartsWith("There is no click named 'level9'", Program.Do("click level9"));
        Game.Do("click Play");
        Assert.NotNull(GameObject.Find("levelCanvas"));
    }
}
