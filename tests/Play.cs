using System;
using System.IO;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// The engine's state is one per process, as in a player.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays out scene 0 as the start does and drives it as a user would: taps, keys and frames.
/// </summary>
public sealed class Play
{
    const float Step = 0.02f;
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "playerprefs-" + Environment.ProcessId + ".txt");

    /// <summary>
    /// A new run of the game; keepPrefs keeps what the last run saved.
    /// </summary>
    public Play(bool keepPrefs = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        if (!keepPrefs)
        {
            File.Delete(prefs);
        }
        Console.SetError(TextWriter.Null);
        // A new process starts with these at their first values.
        GameController.player1Score = GameController.player2Score = GameController.skincount = GameController.teamcount = 0;
        Time.timeScale = 1;
        Screen.orientation = ScreenOrientation.Portrait;
        Random.InitState(1);
        Host.RegisterScene(0, Scene0.LayOut);
        Host.LoadScene(0);
        Host.Frame(Step);
    }

    public GameController Game => GameObject.Find("_GameController").GetComponent<GameController>();

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public void Tap(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.True(Host.Click(name), name + " is not on the screen");
            Host.Frame(Step);
        }
    }

    public void Escape()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Frame(Step);
    }

    /// <summary>
    /// Runs frames for that much time, or until the condition holds.
    /// </summary>
    public void Wait(float seconds, Func<bool> until = null)
    {
        for (float t = 0; t < seconds && (until == null || !until()); t += Step)
        {
            Host.Frame(Step);
        }
    }

    public void StartMatch(string pawns = "2")
    {
        Tap("Play", "India", "England", "Ok", pawns, "Red", "Blue", "Go");
    }

    public DiceController Die(int team) => Find("DiceObject" + team).GetComponent<DiceController>();

    /// <summary>
    /// Rolls the team's die, then sets the face that it came to.
    /// </summary>
    public void Roll(int team, int value)
    {
        Tap("DiceObject" + team);
        Wait(1);
        Die(team).tempBlockstoWalk = value;
    }

    public void Put(string pawn, int square)
    {
        PlayerMove move = Find(pawn).GetComponent<PlayerMove>();
        move.transform.position = move.waypoints[square - 1].position;
        move.waypointIndex = move.StartWayPoint = square;
    }

    /// <summary>
    /// Rolls and taps the pawn, then waits long enough for any walk and for an out to be counted.
    /// </summary>
    public void Move(string pawn, int roll)
    {
        Roll(pawn.EndsWith("A") ? 1 : 2, roll);
        Tap(pawn);
        Wait(8);
    }

    /// <summary>
    /// Puts the pawn on a square, rolls and taps it, and returns when a message pops up.
    /// </summary>
    public void Land(string pawn, int square, int roll)
    {
        Put(pawn, square);
        Roll(pawn.EndsWith("A") ? 1 : 2, roll);
        Tap(pawn);
        Wait(3, () => Game.popUpMessage.gameObject.activeSelf);
    }

    /// <summary>
    /// Both of team A's pawns land on square 5, which puts them out; team B moves between.
    /// Returns when the result shows.
    /// </summary>
    public void WipeOutTeamA()
    {
        StartMatch();
        Put("Player1A", 3);
        Move("Player1A", 2);
        Move("Player1B", 1);
        Land("Player2A", 3, 2);
        Wait(3, () => Find("WhoWinsText") != null);
    }
}
