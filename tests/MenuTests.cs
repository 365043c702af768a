/*
 * Drives the menus, settings and phone features through Play, using taps on named objects and
 * Escape presses that are each followed by one 0.02-second frame. Tap asserts that each name is on
 * the screen, so tapping a hidden button fails the test at that point. Sound settings persist
 * through PlayerPrefs in a per-process temporary file. A plain Play deletes that file, while
 * Play(keepPrefs: true) starts a new run that reads what the last run saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// The music volume is read from the AudioSource on _GameController, apart from Game.sfxSource.
    /// </summary>
    static float Music() => Find("_GameController").GetComponent<AudioSource>().volume;

    /// <summary>
    /// A team that is not picked is expected to keep the white tint (1, 1, 1, 1).
    /// </summary>
    static Color Tint(string button) => Find(button).GetComponent<Image>().color;

    [Fact]
    public void CameraFitsTheOrientation()
    {
        var play = new Play();
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        // Each orientation change gets one frame before the camera is checked: size 39 in
        // landscape and 62 in portrait.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        play.Wait(0.02f);
        Assert.Equal(39, camera.orthographicSize);
        Screen.orientation = ScreenOrientation.Portrait;
        play.Wait(0.02f);
        Assert.Equal(62, camera.orthographicSize);
        Screen.orientation = ScreenOrientation.LandscapeRight;
        play.Wait(0.02f);
        // After LandscapeRight and then PortraitUpsideDown, the test expects 39.
        Screen.orientation = ScreenOrientation.PortraitUpsideDown;
        play.Wait(0.02f);
        Assert.Equal(39, camera.orthographicSize);
    }

    [Fact]
    public void SavedSoundSettingsHoldAtTheNextStart()
    {
        // The first Play deletes saved prefs, so both volumes start at 1. Each keepPrefs run reads
        // back what the taps saved: music off gives (0, 1), then sound effects off gives (0, 0).
        var play = new Play();
        Assert.Equal((1f, 1f), (Music(), play.Game.sfxSource.volume));
        play.Tap("Settings", "MusicOn");
        play = new Play(keepPrefs: true);
        Assert.Equal((0f, 1f), (Music(), play.Game.sfxSource.volume));
        play.Tap("Settings", "SfxOn");
        play = new Play(keepPrefs: true);
        Assert.Equal((0f, 0f), (Music(), play.Game.sfxSource.volume));

        // Without keepPrefs the file is deleted, so only the later sound-effects change is saved,
        // which gives (1, 0).
        play = new Play();
        play.Tap("Settings", "SfxOn");
        play = new Play(keepPrefs: true);
        Assert.Equal((1f, 0f), (Music(), play.Game.sfxSource.volume));
    }

    [Fact]
    public void MenusOpenAndGoBack()
    {
        var play = new Play();
        play.Tap("Settings");
        Assert.NotNull(Find("SettingsScreen"));
        // An Escape on the guide screen is expected not to bring up the exit prompt.
        play.Tap("SettingsBack", "Guide");
        Assert.Null(Find("PlayScreen"));
        play.Tap("GuideBack", "Guide");
        play.Escape();
        Assert.Null(Find("ExitScreen"));
        play.Tap("Play");
        Assert.NotNull(Find("TeamNamesScreen"));
        // Escape steps back one screen: from team names to the main menu, and from player count to
        // team names.
        play.Escape();
        Assert.NotNull(Find("PlayScreen"));
        // SkinBack returns from the skin screen to the player count screen.
        play.Tap("Play", "India", "England", "Ok", "2", "SkinBack");
        Assert.NotNull(Find("NumberOfPlayerScreen"));
        play.Escape();
        Assert.NotNull(Find("TeamNamesScreen"));
        play.Tap("TeamNamesBack");
        // Escape on the main menu hides it and shows the exit prompt, and No brings the menu back.
        play.Escape();
        Assert.Null(Find("PlayScreen"));
        Assert.NotNull(Find("ExitScreen"));
        play.Tap("No");
        Assert.NotNull(Find("PlayScreen"));
    }

    [Fact]
    public void ExitPromptFreezesAMatchAndQuits()
    {
        var play = new Play();
        play.Escape();
        // A second Escape leaves the prompt open, since No must still be on the screen to be
        // tapped.
        play.Escape();
        play.Tap("No");
        Assert.NotNull(Find("PlayScreen"));
        Assert.Equal(1, Time.timeScale);
        play.StartMatch();
        // In a match the prompt sets Time.timeScale to 0, which freezes play. No sets it back to 1
        // and returns to the match, not the main menu.
        play.Escape();
        Assert.NotNull(Find("ExitScreen"));
        Assert.Equal(0, Time.timeScale);
        play.Tap("No");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PlayScreen"));
        Assert.False(Host.QuitRequested);
        play.Escape();
        // Yes is expected to set Host.QuitRequested.
        play.Tap("Yes");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SoundTogglesSetTheVolumeSwapTheButtonsAndSave()
    {
        var play = new Play();
        play.Tap("Settings", "MusicOn", "SfxOn");
        Assert.Equal((0f, 0f), (Music(), play.Game.sfxSource.volume));
        // Both choices are saved at once under BGVolume and SFXVolume.
        Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat("BGVolume"), PlayerPrefs.GetFloat("SFXVolume")));
        play.Tap("SettingsBack", "Settings");
        // Reopened settings show the Off buttons in place of the On ones, and each tap swaps its
        // pair back.
        Assert.Null(Find("MusicOn"));
        Assert.Null(Find("SfxOn"));
        play.Tap("MusicOff", "SfxOff");
        Assert.Equal((1f, 1f), (Music(), play.Game.sfxSource.volume));
        Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("BGVolume"), PlayerPrefs.GetFloat("SFXVolume")));
        Assert.NotNull(Find("MusicOn"));
        Assert.Null(Find("SfxOff"));
    }

    [Fact]
    public void TeamPicksFillBothSlotsFreeAgainAndRefuseAThird()
    {
        var play = new Play();
        // With India picked, Ok moves the heading on to team B while staying on the same screen.
        play.Tap("Play", "India", "Ok");
        Assert.Equal("Select Team B", Text("TeamNamesHeading"));
        Assert.NotNull(Find("TeamNamesScreen"));
        // England fills slot B, while Australia, a third pick, is refused and stays white.
        play.Tap("England", "Australia");
        Assert.Equal(("India", "England"), (play.Game.teamAName, play.Game.teamBName));
        Assert.Equal(new Color(1, 1, 1, 1), Tint("Australia"));
        // Tapping a picked team frees its slot, so Australia can then take slot A.
        play.Tap("India");
        Assert.Null(play.Game.teamAName);
        Assert.Equal(new Color(1, 1, 1, 1), Tint("India"));
        play.Tap("Australia", "Ok");
        Assert.Equal(("Australia", "England"), (play.Game.teamAName, play.Game.teamBName));
        Assert.NotNull(Find("NumberOfPlayerScreen"));
    }

    [Fact]
    public void PlayerCountSizesTheTeams()
    {
        foreach (int count in new[] { 2, 3, 4 })
        {
            var play = new Play();
            // Each count has a button of the same name and its own fresh Play, so nothing carries
            // over between cases.
            play.Tap("Play", "India", "England", "Ok", count.ToString());
            Assert.Equal(count, play.Game.numberOfPlayers);
            Assert.NotNull(Find("SelectSkinScreen"));
        }
    }

    [Fact]
    public void GoSpawnsBothTeamsOnlyWithTwoSkins()
    {
        var play = new Play();
        // With three pawns, Go is refused while only Red is picked, and tapping Red again frees
        // it.
        play.Tap("Play", "India", "England", "Ok", "3", "Red", "Go");
        Assert.False(play.Game.gameStart);
        play.Tap("Red");
        Assert.Null(play.Game.player1Skin);
        // Green, picked first, dresses team A and Blue dresses team B.
        play.Tap("Green", "Blue", "Go");
        Assert.True(play.Game.gameStart);
        Assert.Null(Find("SelectSkinScreen"));
        // Pawns start 5 units apart. With two pawns, Player2A stands at (-15, 0) and Player2B at
        // (105, 0), so the third pawns stand at (-20, 0) and (110, 0).
        Assert.Equal(new Vector3(-20, 0), Find("Player3A").transform.position);
        Assert.Equal(new Vector3(110, 0), Find("Player3B").transform.position);
        Assert.Equal("Green", Find("Player1A").GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.Equal("Blue", Find("Player1B").GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.Equal("England Score: 0", Text("Player2ScoreText"));
        Assert.Equal("On Crease : 3", Text("Player1Live"));
        Assert.Equal("Out : 0", Text("Player2Out"));
        Assert.Equal("India", play.Game.backGroundFlag.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void RateOpensTheStoreAndShareStartsTheChooser()
    {
        var play = new Play();
        // Console output is captured to read the store link and the share request. It is restored
        // in finally even if a tap fails.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play.Tap("Rate", "Share");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("OpenURL market://details?id=", output.ToString());
        Assert.Contains("chooser \"Share the Game\", action android.intent.action.SEND, type text/plain", output.ToString());
        Assert.Contains("android.intent.extra.TEXT: Checkout and Play", output.ToString());
    }
}
