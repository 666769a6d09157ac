/*
 * Runs the "Loading" and "Menu" scenes through the host. It checks the loading bar, the level
 * buttons and their stars, level loading, the sound switch, the links and quit, and the menu
 * props. In these checks, loadedLevel 0 is the menu and 1 is the game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void LoadingScreenFillsAndThenOpensTheMenu()
    {
        Play("Loading");
        Do("wait 1.5");
        // After 1.5 seconds the bar is only partly filled. 20 more seconds are enough to reach the
        // menu.
        Assert.InRange(Named("ProgressBar").GetComponent<Image>().fillAmount, 0.01f, 0.99f);
        Assert.StartsWith("LOADING...", TextOf("Progress"));

        Do("wait 20");

        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("btnStart"));
    }

    [Fact]
    public void LevelButtonsShowStarsAndOnlyALevelAfterOneWithStarsOpens()
    {
        Play("Menu");
        // The stars are written between the two loads, so the second menu load reads them.
        PlayerPrefs.SetInt("levelStars1", 2);
        Play("Menu");
        Do("click btnStart");

        Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<LevelButton>().Length);
        // Level 1 shows two of its three stars. Level 2 opens because level 1 has stars, while
        // level 3 stays locked, with no number and the locked sprite.
        Assert.Equal(new[] { true, true, false }, Named("btnLevel1").GetComponent<LevelButton>().StarsOpened.Select(s => s.activeSelf));
        var second = Named("btnLevel2");
        Assert.True(second.GetComponent<Button>().enabled);
        Assert.Equal("2", second.GetComponent<LevelButton>().TextLevelNumber.text);
        Assert.Equal("LevelOpened", second.GetComponent<Image>().sprite.name);
        var third = Named("btnLevel3");
        Assert.False(third.GetComponent<Button>().enabled);
        Assert.Equal("", third.GetComponent<LevelButton>().TextLevelNumber.text);
        Assert.Equal("LevelLocked", third.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PlayOpensTheLevelChoice()
    {
        Play("Menu");

        Do("click btnStart");

        Assert.True(Named("PopupLevels").activeSelf);
        Assert.False(Named("PopupMainMenu").activeSelf);
    }

    [Fact]
    public void AnOpenLevelLoadsTheGameAndALockedOneRefuses()
    {
        Play("Menu");
        Do("click btnStart", "click btnLevel3", "wait 0.1");
        // The host refuses a disabled button, writes "can't click" and loads nothing.
        Assert.Contains("can't click btnLevel3", Output);
        Assert.Equal(0, Application.loadedLevel);

        Do("click btnLevel1", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));

        Play("Menu");
        // Calling the method directly with 2 shows the loading text at once. The game loads on the
        // next frame, and levelCurrent is stored as 2.
        Do("call MenuManager MenuManager.btnLevel 2");
        Assert.True(Named("TextLoadingLevel").activeSelf);
        Do("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void SoundSwitchTurnsTheListenerOffAndIsRememberedOnTheNextLoad()
    {
        Play("Menu");
        Assert.True(Named("Main Camera").GetComponent<AudioListener>().enabled);

        Do("click btnSound");
        Assert.False(Named("Main Camera").GetComponent<AudioListener>().enabled);
        // The switch state survives a reload, and a second click turns the listener back on.
        Assert.Equal("SoundOff", Named("btnSound").GetComponent<Image>().sprite.name);

        Play("Menu");
        Assert.False(Named("Main Camera").GetComponent<AudioListener>().enabled);
        Do("click btnSound");
        Assert.True(Named("Main Camera").GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void LinksOpenAndQuitSavesThePrefsAndCloses()
    {
        Play("Menu");
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after the clicks, so it does not stay on the static engine
        // for later tests.
        Application.quitting += onQuit;

        Do("click btnYoutube", "click btnMoreGames", "click btnQuit");
        Application.quitting -= onQuit;

        Assert.Contains("OpenURL https://www.youtube.com/channel/", Output);
        Assert.Contains("OpenURL https://example.com/more-games", Output);
        Assert.True(quit);
        // Quitting saves the prefs to the file named by PLAYERPREFS, so levelMax appears in it.
        Assert.Contains("levelMax", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS")));
    }

    [Fact]
    public void MenuPropsShowTheAdResizeForTheScreenAndFadeIntoTheGame()
    {
        Play("Menu");
        Assert.NotNull(GameObject.Find("AdBanner"));

        Do("key U", "wait 0.1");
        // The button's x is scaled by the screen aspect over 4:3: 3 × (1280/720) / (4/3) = 4.
        Assert.Equal(3 * (1280f / 720f) / (4f / 3f), Named("btnStart").transform.position.x, 3);

        Do("click btnQuickPlay", "wait 1");
        Assert.Equal(0, Application.loadedLevel);
        // Quick play fades first. The fade is about half-way after 1 second, and the game is
        // loaded after about 2.1.
        Assert.InRange(Named("Fade").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Do("wait 1.1");
        Assert.Equal(1, Application.loadedLevel);
    }
}
