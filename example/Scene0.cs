// The host's part of scene 0: Unity loads it from the project's scene file, which is not written
// here; it is laid out in code with the objects that the scripts look up by name or are handed in
// the Inspector.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene0
{
    /// <summary>
    /// Each name becomes a button under TeamNamesScreen, so tap takes these names as they stand.
    /// </summary>
    public static readonly string[] Teams = { "India", "Australia", "England", "Pakistan" };
    public static readonly string[] Skins = { "Red", "Blue", "Green", "Yellow" };

    /// <summary>
    /// Square n, from 1 to 100, on a ten by ten grid that snakes upward, ten units apart.
    /// </summary>
    public static Vector3 Square(int n)
    {
        // Worked example: n = 11 gives row 1 and column 0; the odd row runs right to left, so x =
        // (9 - 0) * 10 = 90 and y = 10. n = 1 gives (0, 0), n = 10 gives (90, 0), and n = 100
        // gives (0, 90).
        int row = (n - 1) / 10;
        int column = (n - 1) % 10;
        return new Vector3((row % 2 == 0 ? column : 9 - column) * 10, row * 10);
    }

    public static void LayOut()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 62;
        camera.AddComponent<CameraController>();
        // Host.Click selects a tapped button through EventSystem.current.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        // Program.Show finds the controller by this exact name.
        GameObject controller = new GameObject("_GameController");
        // This source on the controller is the one Show prints as the music volume; sfxSource sits
        // on a child.
        controller.AddComponent<AudioSource>();
        // Awake does not run here: Host.LoadScene holds it back until the layout ends, so the
        // fields assigned below are set before GameController wakes.
        GameController game = controller.AddComponent<GameController>();
        game.sfxSource = Child("SfxSource", controller).AddComponent<AudioSource>();

        // A null parent makes the label a root object, which GameObject.Find still reaches by
        // name.
        Label("WhoWinsText", null);
        Label("Player1MoveText", null, "Team A to play");
        Label("Player2MoveText", null, "Team B to play");
        new GameObject("BackGroundFlag").AddComponent<SpriteRenderer>();
        game.player1ScoreText = Label("Player1ScoreText", null);
        game.player2ScoreText = Label("Player2ScoreText", null);
        game.player1Live = Label("Player1Live", null);
        game.player2Live = Label("Player2Live", null);
        game.player1Out = Label("Player1Out", null);
        game.player2Out = Label("Player2Out", null);
        game.popUpMessage = Label("PopUpMessage", null);

        // Each screen is a root object with its buttons as direct children, named as tap expects
        // them.
        game.playScreen = new GameObject("PlayScreen");
        AddButton(game.playScreen, "Play", game.OnPlay);
        AddButton(game.playScreen, "Settings", game.OnSetting);
        AddButton(game.playScreen, "Guide", game.OnGuide);
        AddButton(game.playScreen, "Rate", game.OnRate);
        AddButton(game.playScreen, "Share", game.OnShare);

        game.teamNamesScreen = new GameObject("TeamNamesScreen");
        Label("TeamNamesHeading", game.teamNamesScreen, "Select Team A");
        foreach (string team in Teams)
        {
            // All four buttons share one listener. Host.Click sets
            // EventSystem.current.currentSelectedGameObject to the tapped button before invoking
            // it, so the listener can tell them apart.
            AddButton(game.teamNamesScreen, team, game.TeamSelect);
        }
        AddButton(game.teamNamesScreen, "Ok", game.OnOk);
        // Each screen's back button has its own name, because tap goes to the first active object
        // of a name.
        AddButton(game.teamNamesScreen, "TeamNamesBack", game.OnBack);

        game.numberOfPlayerScreen = new GameObject("NumberOfPlayerScreen");
        // These buttons are tapped by their digits, as in "tap 3".
        AddButton(game.numberOfPlayerScreen, "2", game.On2Player);
        AddButton(game.numberOfPlayerScreen, "3", game.On3Player);
        AddButton(game.numberOfPlayerScreen, "4", game.On4Player);
        AddButton(game.numberOfPlayerScreen, "NumberOfPlayerBack", game.OnBack);

        game.selectSkinScreen = new GameObject("SelectSkinScreen");
        Label("SkinHeading", game.selectSkinScreen, "Select Team A Skin");
        foreach (string skin in Skins)
        {
            AddButton(game.selectSkinScreen, skin, game.OnSkinSelect);
        }
        AddButton(game.selectSkinScreen, "Go", game.OnGo);
        AddButton(game.selectSkinScreen, "SkinBack", game.OnBack);

        game.settingsScreen = new GameObject("SettingsScreen");
        // The four sound buttons are also kept in fields.
        game.musicOn = AddButton(game.settingsScreen, "MusicOn", game.OnMusicOn);
        game.musicOff = AddButton(game.settingsScreen, "MusicOff", game.OnMusicOff);
        game.sfxOn = AddButton(game.settingsScreen, "SfxOn", game.OnSfxOn);
        game.sfxOff = AddButton(game.settingsScreen, "SfxOff", game.OnSfxOff);
        AddButton(game.settingsScreen, "SettingsBack", game.OnBack);

        game.guideScreen = new GameObject("GuideScreen");
        Label("GuideText", game.guideScreen, "Roll your die, then tap one of your pawns to walk it.");
        AddButton(game.guideScreen, "GuideBack", game.OnBack);

        game.exitScreen = new GameObject("ExitScreen");
        AddButton(game.exitScreen, "Yes", game.OnYes);
        AddButton(game.exitScreen, "No", game.OnNo);

        game.restartScreen = new GameObject("RestartScreen");
        AddButton(game.restartScreen, "Restart", game.OnRestart);
        AddButton(game.restartScreen, "Home", game.OnHome);

        // Team A's pawns stand left of the board and team B's right of it.
        game.player1Prefab = Pawn("Player1Prefab", -10);
        game.player2Prefab = Pawn("Player2Prefab", 100);

        // Die 2 starts see-through, so team A starts.
        Dice("DiceObject1", -30, 1);
        Dice("DiceObject2", 120, 0);

        for (int n = 1; n <= 100; n++)
        {
            // Names run WayPoint1, WayPoint1 (1) up to WayPoint1 (99), so square n is named with n
            // - 1 in brackets.
            new GameObject(n == 1 ? "WayPoint1" : "WayPoint1 (" + (n - 1) + ")").transform.position = Square(n);
        }
        // The win check in GameController.Update looks for this one on the last square.
        new GameObject("WayPoint1 (100)").transform.position = Square(100);
    }

    /// <summary>
    /// The object starts as a root. Setting the parent moves it from Host.roots into the parent's
    /// children and keeps its world position at the origin.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = (parent == null ? new GameObject(name) : Child(name, parent)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button AddButton(GameObject screen, string name, UnityAction onClick)
    {
        GameObject child = Child(name, screen);
        // Show reads every listed button's Image colour, so each button needs one.
        child.AddComponent<Image>();
        Button button = child.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Pawn(string name, float x)
    {
        GameObject pawn = new GameObject(name);
        pawn.transform.position = new Vector3(x, 0);
        pawn.AddComponent<PlayerMove>();
        // Host.Click sends OnMouseDown to a tapped object without a button only when it has an
        // enabled Collider2D.
        pawn.AddComponent<CapsuleCollider2D>();
        GameObject look = Child("Look", pawn);
        look.AddComponent<SpriteRenderer>();
        look.AddComponent<ParticleSystem>();
        // Taken out of the scene, the pawn is found by no Find and gets no messages; the game's
        // pawns come from Instantiate copies of it.
        Host.MakePrefab(pawn);
        return pawn;
    }

    static void Dice(string name, float x, float alpha)
    {
        GameObject dice = new GameObject(name);
        dice.transform.position = new Vector3(x, 0);
        dice.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        dice.AddComponent<DiceController>();
        // The collider lets "tap DiceObject1" reach the die's OnMouseDown.
        dice.AddComponent<CapsuleCollider2D>();
        // Show reads this child through GetComponentInChildren; alpha 1 shows the face and 0 makes
        // it see-through.
        Child("Face", dice).AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
    }
}
