// The start: does the Unity player's part for the game on the stand-in engine. It lays out scene 0,
// then reads commands from standard input, one a line, each followed by one frame of 0.02 s.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program
{
    /// <summary>
    /// Game time each frame covers before Host.Frame multiplies it by Time.timeScale; every command
    /// line is followed by one such frame.
    /// </summary>
    const float Step = 0.02f;

    public static void Main(string[] args)
    {
        // A seed as the first argument makes the Random.Range rolls repeat from run to run. A
        // value that is not a number makes int.Parse throw.
        if (args.Length > 0)
        {
            Random.InitState(int.Parse(args[0]));
        }
        Host.RegisterScene(0, Scene0.LayOut);
        Host.LoadScene(0);
        // This first frame runs Start on the scene's behaviours before any command is read.
        Host.Frame(Step);
        string line;
        // The loop ends when Application.Quit has set QuitRequested, or when standard input runs
        // out.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, so the argument keeps its inner spaces: "tap Team A"
            // gives "tap" and "Team A".
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "tap")
            {
                // Click is false only when no active object has the name. A tap on an object with
                // neither a button nor an enabled collider still counts and does nothing.
                if (!Host.Click(argument))
                {
                    Console.WriteLine("unknown: nothing named '" + argument + "' is on the screen");
                }
            }
            else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
            {
                // The key only goes into Host.pressed; GetKeyDown sees it during the frame run at
                // the end of this loop.
                Host.PressKey(key);
            }
            else if (words[0] == "turn" && Enum.TryParse(argument, out ScreenOrientation orientation))
            {
                Screen.orientation = orientation;
            }
            else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // The bound is rounded: "wait 1" runs 50 frames, plus the one below, 51 in all.
                // Zero or negative seconds run none.
                for (int i = 0; i < Math.Round(seconds / Step); i++)
                {
                    Host.Frame(Step);
                }
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else if (words[0] != "")
            {
                // A blank line prints nothing but still advances one frame.
                Console.WriteLine("unknown command: " + line.Trim());
            }
            Host.Frame(Step);
        }
    }

    /// <summary>
    /// Prints what the screen shows.
    /// </summary>
    static void Show()
    {
        GameObject controller = GameObject.Find("_GameController");
        GameController game = controller.GetComponent<GameController>();
        GameObject[] screens = { game.playScreen, game.teamNamesScreen, game.numberOfPlayerScreen, game.selectSkinScreen, game.settingsScreen, game.guideScreen, game.exitScreen, game.restartScreen };
        // Only screens active in the hierarchy are printed, in this fixed order.
        foreach (GameObject screen in screens.Where(s => s.activeInHierarchy))
        {
            // Only buttons whose direct parent is the screen are listed, which are the ones Scene0
            // adds with AddButton.
            var buttons = Object.FindObjectsOfType<Button>().Where(b => b.transform.parent == screen.transform);
            // A button is marked picked when its Image colour equals this grey, converted through
            // Color32 to Color and compared exactly.
            Console.WriteLine("screen " + screen.name + ": " + string.Join(" ", buttons.Select(b => "[" + b.gameObject.name + (b.GetComponent<Image>().color == new Color32(200, 200, 200, 128) ? " picked" : "") + "]")));
        }
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("text " + text.gameObject.name + ": " + text.text);
        }
        // A null array, before any pawn is made, counts as empty.
        foreach (GameObject pawn in (game.playerA ?? new GameObject[0]).Concat(game.playerB ?? new GameObject[0]))
        {
            // Range yields 1 to 100, so FirstOrDefault gives 0 when the pawn stands on no square,
            // within Vector3's small tolerance.
            int square = Enumerable.Range(1, 100).FirstOrDefault(n => pawn.transform.position == Scene0.Square(n));
            // The checks run in order. An inactive pawn is out even when it stands on a square,
            // and a pawn off every square is walking unless its waypointIndex is 0.
            string where = !pawn.activeSelf ? "out" : square > 0 ? "square " + square : pawn.GetComponent<PlayerMove>().waypointIndex == 0 ? "at the start" : "walking";
            Console.WriteLine("pawn " + pawn.name + ": " + where);
        }
        foreach (string name in new[] { "DiceObject1", "DiceObject2" })
        {
            SpriteRenderer face = GameObject.Find(name).GetComponentInChildren<SpriteRenderer>();
            // Alpha 0 means see-through; Scene0 starts die 2 that way.
            Console.WriteLine("die " + name + ": " + face.sprite.name + (face.color.a == 0 ? ", see-through" : ", shown"));
        }
        Sprite flag = game.backGroundFlag.GetComponent<SpriteRenderer>().sprite;
        Console.WriteLine("flag: " + (flag == null ? "none" : flag.name));
        Console.WriteLine("camera size: " + GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize);
        Console.WriteLine("music volume: " + controller.GetComponent<AudioSource>().volume + ", sfx volume: " + game.sfxSource.volume);
    }
}
