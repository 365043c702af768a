/*
 * Drives a two-team board match in one scene: menu screens, team and skin choice, piece spawning,
 * win detection, restart and audio settings. Screens are GameObjects toggled in a chain, play →
 * team names → player count → skin → match, and Escape and OnBack walk that chain backwards. Team
 * and skin choices are kept as the clicked button's name and tint, and they are counted in static
 * fields that OnHome zeroes before reloading the scene. OnGo spawns pieces through SetPlayers and
 * sets gameStart; from then on Update checks every frame for a winner and starts Finish to show
 * the restart screen. Music and effects volumes are saved to PlayerPrefs together with toggle
 * counters, and Awake reads those counters to decide whether the saved volumes apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Start replaces the inspector value by finding "WhoWinsText" in the scene; Update writes the
    /// winner's name into its Text.
    /// </summary>
    public GameObject whoWinsTextShadow;
    public GameObject player1MoveText;
    public GameObject player2MoveText;
    public GameObject backGroundFlag;
    public Button musicOn, musicOff;
    public Button sfxOn, sfxOff;
    /// <summary>
    /// True only while a match runs. OnGo and OnRestart set it, and Update clears it the moment a
    /// winner is shown, so Finish starts once per match.
    /// </summary>
    [HideInInspector]
    public bool gameStart;

    //SetPlayer
    public GameObject player1Prefab;
    public GameObject player2Prefab;

    //Screen
    public GameObject playScreen;
    public GameObject teamNamesScreen;
    public GameObject numberOfPlayerScreen;
    public GameObject selectSkinScreen;
    public GameObject exitScreen;
    public GameObject settingsScreen;
    public GameObject guideScreen;
    public GameObject restartScreen;
 
    //SoundSetting
    AudioSource backgroundSource;
    /// <summary>
    /// Plays the button click; its volume is the effects setting saved as SFXVolume.
    /// </summary>
    public AudioSource sfxSource;
    public AudioClip backgroundSound;

    //Score
    [HideInInspector]
    public static int player1Score = 0;
    [HideInInspector]
    public static int player2Score = 0;

    /// <summary>
    /// Static, so it survives SceneManager.LoadScene. It holds how many skins are currently chosen
    /// (0 to 2), and OnHome zeroes it.
    /// </summary>
    [HideInInspector]
    public static int skincount = 0;
    /// <summary>
    /// The same counting scheme for chosen team names, driven by TeamSelect.
    /// </summary>
    [HideInInspector]

    public static int teamcount = 0;
    /// <summary>
    /// Team pieces indexed 0 to numberOfPlayers - 1. SetPlayers fills them, and Update scans them
    /// for outs and for pieces on the last waypoint.
    /// </summary>
    [HideInInspector]
    public GameObject[] playerA;
    [HideInInspector]

    public GameObject[] playerB;

    public Text player1ScoreText, player2ScoreText;
    public Text popUpMessage;
    public Text player1Live, player2Live;
    public Text player1Out, player2Out;
    [HideInInspector]
    public int numberOfPlayers;
    public int diceSideThrown = 0;
    public int player1StartWaypoint;
    public int player2StartWaypoint;
    /// <summary>
    /// Local copies of the persisted GameLoadM and GameLoadS counters. A counter that is still zero
    /// means that setting was never toggled.
    /// </summary>
    int gameLoadM;
    int gameLoadS;
    [HideInInspector]
    public string teamAName;
    [HideInInspector]
    public string teamBName;
    [HideInInspector]
    public string player1Skin;
    [HideInInspector]
    public string player2Skin;
    public bool gameOver;
    private string[] slectedTeamNames;
    /// <summary>
    /// Full-volume defaults, used while nothing has been saved.
    /// </summary>
    float musicvol = 1;
    float sfxvol = 1;
    void Awake()
    {
        backgroundSource = GetComponent<AudioSource>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first launch takes this branch and
        // both sources play at volume 1. Each later branch loads a saved volume only for a setting
        // whose counter is non-zero. For example, GameLoadM = 3 and GameLoadS = 0 reach the second
        // branch, which loads BGVolume and keeps effects at 1.
        if (PlayerPrefs.GetInt("GameLoadM") == 0 && PlayerPrefs.GetInt("GameLoadS") == 0)
        {
            Debug.Log("A");
            Debug.Log(PlayerPrefs.GetInt("GameLoadM"));
            Debug.Log(PlayerPrefs.GetInt("GameLoadS"));
            backgroundSource.volume = musicvol;
            sfxSource.volume = sfxvol;
        }
        else if (PlayerPrefs.GetInt("GameLoadS") == 0)
        {
            Debug.Log("B");
            Debug.Log(PlayerPrefs.GetInt("GameLoadM"));
            Debug.Log(PlayerPrefs.GetInt("GameLoadS"));
            sfxSource.volume = sfxvol;
            backgroundSource.volume = PlayerPrefs.GetFloat("BGVolume");
        }
        else if (PlayerPrefs.GetInt("GameLoadM") == 0)
        {
            Debug.Log("C");
            Debug.Log(PlayerPrefs.GetInt("GameLoadM"));
            Debug.Log(PlayerPrefs.GetInt("GameLoadS"));
            backgroundSource.volume = musicvol;
            sfxSource.volume = PlayerPrefs.GetFloat("SFXVolume");
        }
        else
        {
            Debug.Log("D");
            Debug.Log(PlayerPrefs.GetInt("GameLoadM"));
            Debug.Log(PlayerPrefs.GetInt("GameLoadS"));
            sfxSource.volume = PlayerPrefs.GetFloat("SFXVolume");
            backgroundSource.volume = PlayerPrefs.GetFloat("BGVolume");
        }
    }
    void Start()
    {
        StopAllCoroutines();
        // Every overlay screen starts hidden, leaving the play screen in front. The off buttons
        // start hidden to match the default full volumes, and OnSetting resyncs them later.
        guideScreen.SetActive(false);
        selectSkinScreen.SetActive(false);
        exitScreen.SetActive(false);
        teamNamesScreen.SetActive(false);
        numberOfPlayerScreen.SetActive(false);
        settingsScreen.SetActive(false);
        musicOff.gameObject.SetActive(false);
        sfxOff.gameObject.SetActive(false);
        restartScreen.SetActive(false);



        // GameObject.Find only returns active objects, so these objects must be active in the
        // scene under exactly these names when Start runs.
        whoWinsTextShadow = GameObject.Find("WhoWinsText");
        player1MoveText = GameObject.Find("Player1MoveText");
        player2MoveText = GameObject.Find("Player2MoveText");
        backGroundFlag = GameObject.Find("BackGroundFlag");
        whoWinsTextShadow.gameObject.SetActive(false);
        // Team A's move text starts visible and team B's hidden.
        player1MoveText.gameObject.SetActive(true);
        player2MoveText.gameObject.SetActive(false);
        popUpMessage.gameObject.SetActive(false);
        // The score, crease and out counters stay hidden until SetPlayers fills them in and shows
        // them.
        player1ScoreText.gameObject.SetActive(false);
        player2ScoreText.gameObject.SetActive(false);
        player1Out.gameObject.SetActive(false);
        player2Out.gameObject.SetActive(false);
        player1Live.gameObject.SetActive(false);
        player2Live.gameObject.SetActive(false);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // None of these six screens is open during a match, so Escape there opens the exit
            // prompt and freezes time. OnNo later reads timeScale 0 to tell this case apart from
            // the play-screen case.
            if (!teamNamesScreen.activeInHierarchy && !numberOfPlayerScreen.activeInHierarchy && !playScreen.activeInHierarchy && !settingsScreen.activeInHierarchy && !guideScreen.activeInHierarchy && !exitScreen.activeInHierarchy)
            {

                exitScreen.SetActive(true);
                Time.timeScale = 0;
            }

            else if (teamNamesScreen.activeInHierarchy)
            {
                // The remaining branches each step one screen back in the menu chain, matching
                // what OnBack does.
                teamNamesScreen.SetActive(false);
                playScreen.SetActive(true);
            }
            else if (numberOfPlayerScreen.activeInHierarchy)
            {
                
                numberOfPlayerScreen.SetActive(false);
                teamNamesScreen.SetActive(true);
               
                
            }
            else if (settingsScreen.activeInHierarchy)
            {
                settingsScreen.SetActive(false);
                playScreen.SetActive(true);
            }
            else if (guideScreen.activeInHierarchy)
            {
                guideScreen.SetActive(false);
                playScreen.SetActive(true);
            }
            else if (playScreen.activeInHierarchy)
            {
                // From the play screen the prompt opens with time still running, so OnNo brings
                // the play screen back instead of resuming a match.
                playScreen.SetActive(false);
                exitScreen.SetActive(true);

            }

           
            
        }
        // Win check runs every frame once pieces exist. Inactive pieces count as out.
        // playerACenturies and playerBCenturies count team A and team B pieces standing on the
        // "WayPoint1 (100)" waypoint.
        if (gameStart)
        {

            // The tallies are rebuilt from scratch on every frame; a piece whose GameObject is
            // inactive counts as out.
            int playerAOuts = 0;
            int playerBOuts = 0;
            int playerACenturies = 0;
            int playerBCenturies = 0;
            for (int i = 0; i < numberOfPlayers; i++)
            {
                if (playerA[i].activeInHierarchy == false)
                {
                    playerAOuts += 1;

                }
                if (playerB[i].activeInHierarchy == false)
                {
                    playerBOuts += 1;
                }
                // The waypoint is looked up by name for every piece on every frame. A piece counts
                // only while its position matches the waypoint's position.
                if (playerA[i].transform.position == GameObject.Find("WayPoint1 (100)").transform.position)
                {
                    playerACenturies += 1;
                }
                if (playerB[i].transform.position == GameObject.Find("WayPoint1 (100)").transform.position)
                {
                    playerBCenturies += 1;
                }
            }
            // The rules are checked in order and the first match decides. A side with every piece
            // out loses. Otherwise, once either side has a piece on the waypoint, the side with
            // fewer outs wins. With equal outs, the game is decided only when each side has one
            // piece left. Example with 3 pieces each: A has 1 out, B has 2, and a B piece reaches
            // the waypoint; the fifth rule fires and team A wins. With 1 out each, no rule fires
            // and play goes on.
            if (playerAOuts == numberOfPlayers)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamBName + " Wins!!";
                StartCoroutine(Finish());
                // Clearing the flag stops this block on later frames, so the text and Finish are
                // set only once.
                gameStart = false;
            }
            else if (playerBOuts == numberOfPlayers)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamAName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerACenturies >= 1 && playerAOuts < playerBOuts)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamAName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerACenturies >= 1 && playerAOuts > playerBOuts)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamBName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerBCenturies >= 1 && playerAOuts < playerBOuts)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamAName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerBCenturies >= 1 && playerAOuts > playerBOuts)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamBName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerACenturies >= 1 && numberOfPlayers - playerAOuts == 1 && numberOfPlayers - playerBOuts == 1)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamAName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
            else if (playerBCenturies >= 1 && numberOfPlayers - playerAOuts == 1 && numberOfPlayers - playerBOuts == 1)
            {
                whoWinsTextShadow.gameObject.SetActive(true);
                whoWinsTextShadow.GetComponent<Text>().text = teamBName + " Wins!!";
                StartCoroutine(Finish());
                gameStart = false;
            }
        }
    }
    /// <summary>
    /// Enables movement for the piece named by the caller. Names follow SetPlayers' pattern, such
    /// as "Player2B" for team B's second piece, and Find sees only active pieces.
    /// </summary>
    public void MovePlayer(string playerToMove)
    {
        GameObject.Find(playerToMove).GetComponent<PlayerMove>().moveAllowed = true;
    }
    /// <summary>
    /// The chosen count sizes both teams and is read later by SetPlayers and OnRestart.
    /// </summary>
    public void On2Player()
    {
        sfxSource.Play();
        numberOfPlayerScreen.SetActive(false);
        selectSkinScreen.SetActive(true);
        numberOfPlayers = 2;

    }
    /// <summary>
    /// Same flow as On2Player, with three pieces per team.
    /// </summary>
    public void On3Player()
    {
        sfxSource.Play();
        numberOfPlayerScreen.SetActive(false);
        selectSkinScreen.SetActive(true);
        numberOfPlayers = 3;
    }
    public void On4Player()
    {
        sfxSource.Play();
        numberOfPlayerScreen.SetActive(false);
        selectSkinScreen.SetActive(true);
        numberOfPlayers = 4;
    }
    /// <summary>
    /// _number must not exceed numberOfPlayers, which sizes the arrays. OnGo and OnRestart both
    /// pass numberOfPlayers itself.
    /// </summary>
    public void SetPlayers(int _number)
    {
        playerA = new GameObject[numberOfPlayers];
        playerB = new GameObject[numberOfPlayers];

        for (int i = 0; i < _number; i++)
        {

            // Team A pieces line up leftward and team B pieces rightward from their prefab
            // positions, 5 units apart, with z = 0. For example, a prefab at x = 2 gives three A
            // pieces at 2, -3 and -8.
            playerA[i] = Instantiate(player1Prefab, new Vector3(player1Prefab.transform.position.x - (5 * i), player1Prefab.transform.position.y), player1Prefab.transform.rotation);
            // These names are what MovePlayer looks up.
            playerA[i].name = "Player" + (i + 1).ToString() + "A";
            // The skin name is the selected skin button's name, loaded as a sprite from
            // Resources/Player.
            playerA[i].GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player/" + player1Skin);
            playerB[i] = Instantiate(player2Prefab, new Vector3(player2Prefab.transform.position.x + (5 * i), player2Prefab.transform.position.y), player2Prefab.transform.rotation);
            playerB[i].name = "Player" + (i + 1).ToString() + "B";
            playerB[i].GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player/" + player2Skin);
            // Only team B's particle emission is switched off here.
            playerB[i].GetComponentInChildren<ParticleSystem>().enableEmission = false;
        }
        player1ScoreText.gameObject.SetActive(true);
        player2ScoreText.gameObject.SetActive(true);
        player1Out.gameObject.SetActive(true);
        player2Out.gameObject.SetActive(true);
        player1Live.gameObject.SetActive(true);
        player2Live.gameObject.SetActive(true);
        player1ScoreText.gameObject.GetComponent<Text>().text = teamAName + " Score: 0";
        player2ScoreText.gameObject.GetComponent<Text>().text = teamBName + " Score: 0";
        // Both "On Crease" counts start at the team size, and PlayerMove's static out counters are
        // zeroed, so a restart begins from a clean tally.
        player1Live.text = "On Crease : " + _number;
        player2Live.text = "On Crease : " + _number;
        player1Out.text = "Out : 0";
        player2Out.text = "Out : 0";
        PlayerMove.outPlayerA = 0;
        PlayerMove.outPlayerB = 0;
        // The flag sprite is loaded from Resources/Flags by team A's name, so team button names
        // double as flag sprite names.
        backGroundFlag.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + teamAName);
      
    }
    public void TeamSelect()
    {
        sfxSource.Play();
        if (teamcount >= 0)
        {
            // The clicked button's tint is its selection state, with grey at half alpha meaning
            // chosen. Clicking a chosen button turns it white, lowers teamcount and clears
            // whichever name it had filled.
            if (EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color == new Color32(200, 200, 200, 128))
            {
                EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                if (EventSystem.current.currentSelectedGameObject.name == teamAName)
                {
                    teamcount -= 1;
                    teamAName = null;
                    teamNamesScreen.GetComponentInChildren<Text>().text = "Select Team B";
                }
                if (EventSystem.current.currentSelectedGameObject.name == teamBName)
                {
                    teamcount -= 1;
                    teamBName = null;
                    teamNamesScreen.GetComponentInChildren<Text>().text = "Select Team A";
                }
            }
            else
            {
                // New choices are accepted only while fewer than two are held. A chosen name fills
                // whichever team slot is empty, team A first. Trace: pick X (A = X, count 1), pick
                // Y (B = Y, count 2), unpick X (A = null, count 1), pick Z; B is already set, so Z
                // goes to A.
                if (teamcount < 2)
                {
                    if (teamcount < 1)
                    {
                        EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 128);

                        if ((teamAName == null && teamBName != null) || (teamAName == null && teamBName == null))
                        {
                            teamcount += 1;
                            teamAName = EventSystem.current.currentSelectedGameObject.name;
                            teamNamesScreen.GetComponentInChildren<Text>().text = "Select Team B";
                        }
                        else
                        {
                            teamcount += 1;
                            teamBName = EventSystem.current.currentSelectedGameObject.name;
                            teamNamesScreen.GetComponentInChildren<Text>().text = "Select Team B";
                        }


                    }
                    else
                    {
                        EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 128);

                        if ((teamBName == null && teamAName != null) || (teamAName == null && teamBName == null))
                        {
                            teamcount += 1;
                            teamBName = EventSystem.current.currentSelectedGameObject.name;

                        }
                        else
                        {
                            teamcount += 1;
                            teamAName = EventSystem.current.currentSelectedGameObject.name;
                            teamNamesScreen.GetComponentInChildren<Text>().text = "Select Team B";
                        }
                    }
                }
            }

        }
    }
    public void OnOk()
    {
        sfxSource.Play();
        // Both names are needed to move on; until then the click only plays the sound.
        if (!string.IsNullOrEmpty(teamAName) && !string.IsNullOrEmpty(teamBName))
        {
            Debug.Log(teamAName + "  " + teamBName);

            teamNamesScreen.SetActive(false);
            numberOfPlayerScreen.SetActive(true);
        }
    }
    public void OnPlay()
    {
        sfxSource.Play();
        playScreen.SetActive(false);
        teamNamesScreen.SetActive(true);
    }
    public void OnSetting()
    {
        sfxSource.Play();
        playScreen.SetActive(false);
        settingsScreen.SetActive(true);
        // Shows the toggle that matches the current volume: the "off" button while muted and the
        // "on" button while audible.
        if (backgroundSource.volume == 0)
        {
            musicOff.gameObject.SetActive(true);
            musicOn.gameObject.SetActive(false);
        }
        else
        {
            musicOff.gameObject.SetActive(false);
            musicOn.gameObject.SetActive(true);
        }
        if (sfxSource.volume == 0)
        {
            sfxOff.gameObject.SetActive(true);
            sfxOn.gameObject.SetActive(false);
        }
        else
        {
            sfxOff.gameObject.SetActive(false);
            sfxOn.gameObject.SetActive(true);
        }
    }
    public void OnGuide()
    {
        sfxSource.Play();
        playScreen.SetActive(false);
        guideScreen.SetActive(true);
    }
    public void OnYes()
    {
        sfxSource.Play();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    /// <summary>
    /// Only a prompt opened over a match freezes time. If time is frozen, the match resumes.
    /// Otherwise the prompt came from the play screen, which is shown again.
    /// </summary>
    public void OnNo()
    {
        sfxSource.Play();
        exitScreen.SetActive(false);
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        else
        {
            playScreen.SetActive(true);
        }
    }

    public void OnRate()
    {
        sfxSource.Play();
        // Opens the app's store listing through a market URI.
        Application.OpenURL("market://details?id=com.BririTo.CricketKing");
    }
    public void OnSkinSelect()
    {
        sfxSource.Play();
        // Same tint-based toggle as TeamSelect, applied to player1Skin and player2Skin, with the
        // static skincount as the number chosen.
        if(skincount >= 0)
        {
            if(EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color == new Color32(200,200,200, 128))
            {
                EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                if (EventSystem.current.currentSelectedGameObject.name == player1Skin)
                {
                    skincount -= 1;
                    player1Skin = null;
                    selectSkinScreen.GetComponentInChildren<Text>().text = "Select Team B Skin";
                }
                if (EventSystem.current.currentSelectedGameObject.name == player2Skin)
                {
                    skincount -= 1;
                    player2Skin = null;
                    selectSkinScreen.GetComponentInChildren<Text>().text = "Select Team A Skin";
                }
            }
            else
            {
                if (skincount < 2)
                {
                    if (skincount < 1)
                    {
                        EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 128);

                        if ((player1Skin == null && player2Skin != null) || (player1Skin == null && player2Skin == null))
                        {
                            skincount += 1;
                            player1Skin = EventSystem.current.currentSelectedGameObject.name;
                            selectSkinScreen.GetComponentInChildren<Text>().text = "Select Team B Skin";
                        }
                        else
                        {
                            skincount += 1;
                            player2Skin = EventSystem.current.currentSelectedGameObject.name;
                            selectSkinScreen.GetComponentInChildren<Text>().text = "Select Team B Skin";
                        }
                    }
                    else
                    {
                        EventSystem.current.currentSelectedGameObject.GetComponent<Button>().gameObject.GetComponent<Image>().color = new Color32(200, 200, 200, 128);

                        if ((player2Skin == null && player1Skin != null)|| (player1Skin == null && player2Skin == null))
                        {
                            skincount += 1;
                            player2Skin = EventSystem.current.currentSelectedGameObject.name;

                        }
                        else
                        {
                            skincount += 1;
                            player1Skin = EventSystem.current.currentSelectedGameObject.name;
                            selectSkinScreen.GetComponentInChildren<Text>().text = "Select Team B Skin";
                        }
                    }
                }
            }
        }
    }
    public void OnGo()
    {
        sfxSource.Play();
        if (!string.IsNullOrEmpty(player1Skin) && !string.IsNullOrEmpty(player2Skin))
        {
            selectSkinScreen.SetActive(false);
            // The pieces must exist before gameStart is set, because Update indexes playerA and
            // playerB as soon as the flag is true.
            SetPlayers(numberOfPlayers);
            gameStart = true;
        }
    }
    public void OnMusicOn()
    {
        // The visible "on" button mutes the music: it swaps itself for "off" and saves BGVolume as
        // 0.
        sfxSource.Play();
        gameLoadM = PlayerPrefs.GetInt("GameLoadM");
        // Raising the counter marks music as toggled, so Awake loads BGVolume on the next launch.
        // The += stores the new value in gameLoadM and passes it on.
        PlayerPrefs.SetInt("GameLoadM", gameLoadM += 1);
        musicOn.gameObject.SetActive(false);
        musicOff.gameObject.SetActive(true);
        musicvol = 0;
        PlayerPrefs.SetFloat("BGVolume", musicvol);
        backgroundSource.volume = PlayerPrefs.GetFloat("BGVolume");

    }
    public void OnMusicOff()
    {
        // The reverse of OnMusicOn: it shows "on" again and saves and applies volume 1.
        sfxSource.Play();
        gameLoadM = PlayerPrefs.GetInt("GameLoadM");
        PlayerPrefs.SetInt("GameLoadM", gameLoadM += 1);
        musicOff.gameObject.SetActive(false);
        musicOn.gameObject.SetActive(true);
        musicvol = 1;
        PlayerPrefs.SetFloat("BGVolume", musicvol);
        backgroundSource.volume = PlayerPrefs.GetFloat("BGVolume");

    }
    public void OnSfxOn()
    {
        // Mutes effects. Unlike the other buttons, it plays no click before doing so.
        gameLoadS = PlayerPrefs.GetInt("GameLoadS");
        PlayerPrefs.SetInt("GameLoadS", gameLoadS += 1);
        sfxOn.gameObject.SetActive(false);
        sfxOff.gameObject.SetActive(true);
        sfxvol = 0;
        PlayerPrefs.SetFloat("SFXVolume", sfxvol);
        sfxSource.volume = PlayerPrefs.GetFloat("SFXVolume");
    }
    public void OnSfxOff()
    {
        gameLoadS = PlayerPrefs.GetInt("GameLoadS");
        PlayerPrefs.SetInt("GameLoadS", gameLoadS += 1);
        sfxSource.Play();
        sfxOff.gameObject.SetActive(false);
        sfxOn.gameObject.SetActive(true);
        sfxvol = 1;
        PlayerPrefs.SetFloat("SFXVolume", sfxvol);
        sfxSource.volume = PlayerPrefs.GetFloat("SFXVolume");
    }
    public void OnHome()
    {
        sfxSource.Play();
        // timeScale is global and outlasts a scene load, so without this a frozen match would stay
        // frozen after the reload.
        Time.timeScale = 1;
        restartScreen.SetActive(false);
        exitScreen.SetActive(false);
        // Static fields also survive LoadScene. Leaving skincount or teamcount at 2 would block
        // new picks on the reloaded, all-white buttons.
        skincount = 0;
        teamcount = 0;
        player1Score = 0;
        player2Score = 0;
        SceneManager.LoadScene(0);
    }
    public void OnRestart()
    {
        sfxSource.Play();
        Time.timeScale = 1;
        gameStart = true;
        restartScreen.SetActive(false);
        exitScreen.SetActive(false);
        // Old pieces are destroyed and rebuilt through SetPlayers with the same count, names and
        // skins. SetPlayers also resets the HUD and the out counters.
        for (int i = 0; i < numberOfPlayers; i++)
        {
            Destroy(playerA[i]);
            Destroy(playerB[i]);
        }
        whoWinsTextShadow.gameObject.SetActive(false);
        SetPlayers(numberOfPlayers);
        // Both dice return to the six face. DiceObject1 is fully opaque while DiceObject2 gets
        // alpha 0, and both accept a new roll.
        GameObject.Find("DiceObject1").GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("DiceSides/dice6");
        GameObject.Find("DiceObject2").GetComponentInChildren<SpriteRenderer>().sprite = Resources.Load<Sprite>("DiceSides/dice6");
        GameObject.Find("DiceObject1").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 255);
        GameObject.Find("DiceObject2").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 0);
        GameObject.Find("DiceObject1").GetComponent<DiceController>().coroutineAllowed = true;
        GameObject.Find("DiceObject2").GetComponent<DiceController>().coroutineAllowed = true;
        player1Score = 0;
        player2Score = 0;
        gameOver = false;
        GameObject.Find("DiceObject1").GetComponent<DiceController>().previousdiceCount = 0;
        GameObject.Find("DiceObject1").GetComponent<DiceController>().currentdiceCount = 0;
        GameObject.Find("DiceObject2").GetComponent<DiceController>().previousdiceCount = 0;
        GameObject.Find("DiceObject2").GetComponent<DiceController>().currentdiceCount = 0;

    }
    IEnumerator Finish()
    {
        // WaitForSeconds runs on scaled time, so if the exit prompt sets timeScale to 0, the
        // restart screen waits until the match resumes.
        yield return new WaitForSeconds(2.0f);
        restartScreen.SetActive(true);
        // Stops every coroutine on this component.
        StopAllCoroutines();
    }
    public void OnBack()
    {
        sfxSource.Play();
        // Mirrors the Escape steps for menu screens and adds the skin screen, which goes back to
        // the player-count screen. This handler never opens the exit prompt.
        if (teamNamesScreen.activeInHierarchy)
        {
            teamNamesScreen.SetActive(false);
            playScreen.SetActive(true);
        }
        else if (numberOfPlayerScreen.activeInHierarchy)
        {
            numberOfPlayerScreen.SetActive(false);
            teamNamesScreen.SetActive(true);
        }
        else if (settingsScreen.activeInHierarchy)
        {
            settingsScreen.SetActive(false);
            playScreen.SetActive(true);
        }
        else if (guideScreen.activeInHierarchy)
        {
            guideScreen.SetActive(false);
            playScreen.SetActive(true);
        }
        else if (selectSkinScreen.activeInHierarchy)
        {
            numberOfPlayerScreen.SetActive(true);
            selectSkinScreen.SetActive(false);

        }
    }
    public void OnShare()
    {
        sfxSource.Play();
        
        // Builds an Android ACTION_SEND intent carrying plain text (subject, title and a message
        // with the store link). It then launches the intent through a system chooser from Unity's
        // current activity, using Unity's Android Java bridge.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Text Sharing ");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Text Sharing ");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Checkout and Play this amazing CricketKing Game.  \nCheers!!\nPlay with your friend and try to beat him/her.\nhttps://play.google.com/store/apps/details?id=com.BririTo.CricketKing");
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share the Game");
        currentActivity.Call("startActivity", chooser);
        Debug.Log("B");
    }
}
