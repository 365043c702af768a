/*
 * Walks one pawn along a board of 100 waypoints, stepping a little each frame while moveAllowed is
 * set. A click takes the number of squares from that team's dice if its roll is still unused. When
 * the walk ends, Move marks the roll spent, re-arms the dice and checks the landing index against
 * the out and extra-run squares. It then calls SetParams, which adds runs to the static team
 * scores, passes the turn to the other team and handles the last square. Pop-ups last two seconds;
 * an out message then hides the pawn and raises that team's static out counter, which every pawn
 * shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    //variables
    [HideInInspector]
    public Transform[] waypoints;
    [SerializeField]
    private float moveSpeed = 15f;
    [HideInInspector]
    public int waypointIndex = 0;
    GameObject[] playerA;
    GameObject[] playerB;
    /// <summary>
    /// When this is false, the next SetParams adds extrasToAdd instead of blocksToWalk and then
    /// sets it back to true.
    /// </summary>
    bool scoreToAdd = true;
    /// <summary>
    /// The walk ends once waypointIndex reaches StartWayPoint + blocksToWalk.
    /// </summary>
    public int StartWayPoint = 0;
    /// <summary>
    /// This is static, so every pawn of a team adds to the same count.
    /// </summary>
    public static int outPlayerA;
    public static int outPlayerB;
    [HideInInspector]
    public bool moveAllowed = false;
    [HideInInspector]
    public int blocksToWalk = 0;
    public int extrasToAdd = 0;
    /// <summary>
    /// These are the waypointIndex values that put the pawn out when a walk ends on them.
    /// </summary>
    List<int> outIndex = new List<int>() { 5, 25,30,58,68,91,97 };
    /// <summary>
    /// The position in this list, not the value, sets the extra runs: index 0 gives 1, 1–2 give 2,
    /// 3–4 give 4 and 5–6 give 6. Landing on 43, at index 2, gives 2.
    /// </summary>
    List<int> byRun = new List<int>() { 7, 17, 43, 38, 76, 61, 71 };
    [HideInInspector]
    public int player1WinCount=0;
    [HideInInspector]
    public int player2Wincount = 0;
    [HideInInspector]
    public string teamAFlag;
    [HideInInspector]
    public string teamBFlag;

    private void Start()
    {
        // The team names are also sprite names under Resources/Flags, which SetParams loads as the
        // background flag.
        teamAFlag = GameObject.Find("_GameController").GetComponent<GameController>().teamAName;
        teamBFlag = GameObject.Find("_GameController").GetComponent<GameController>().teamBName;
        waypoints = new Transform[100];
        for (int i = 0; i < 100; i++)
        {
            // Square 0 is named WayPoint1 and square i is named WayPoint1 (i). If one is missing
            // or inactive, GameObject.Find returns null and reading transform throws.
            if (i == 0)
            {
                waypoints[i] = GameObject.Find("WayPoint1").transform;
            }
            else
            {
                waypoints[i] = GameObject.Find("WayPoint1 (" + i + ")").transform;
            }
        }
    }

    private void Update()
    {
        //Move to next node
        if (moveAllowed==true)
        {
            Move();
        }
    }
    /// <summary>
    /// Each call steps toward waypoints[waypointIndex]. With StartWayPoint 0 and blocksToWalk 3,
    /// the pawn visits squares 0, 1 and 2 and ends with waypointIndex 3. If the target passes 100,
    /// as with 97 + 4, the pawn does not move and the else branch runs at once.
    /// </summary>
    private void Move()
    {
        //condition to increment way point to keep moving the pawn
        if (waypointIndex <= waypoints.Length - 1 && waypointIndex<StartWayPoint+blocksToWalk&& StartWayPoint + blocksToWalk<=waypoints.Length)
        {
            //Move Player
            transform.position = Vector2.MoveTowards(transform.position,waypoints[waypointIndex].transform.position,moveSpeed * Time.deltaTime);

            //condition to go to next wayPoint
            if (transform.position== waypoints[waypointIndex].transform.position)
            {
                // PauseToWalk clears moveAllowed for 0.05 s, which gives a short pause at each
                // square before Update moves on again.
                StartCoroutine(PauseToWalk());
                //Change coordinates
                waypointIndex++;
            }
        }
        else
        {
            // Clearing this stops Update from calling Move, so the branch runs once per walk
            // unless an extra-run square turns moving back on.
            moveAllowed = false;
            // The team is chosen by a letter in the GameObject name, and a name holding both A and
            // B runs both blocks.
            if(gameObject.name.Contains("A"))
            {
                GameObject.Find("DiceObject1").GetComponent<DiceController>().coroutineAllowed = true;
                // Copying currentdiceCount into previousdiceCount marks the roll as spent.
                // OnMouseDown and SetParams compare the two counts to tell a fresh roll from a
                // used one.
                GameObject.Find("DiceObject1").GetComponent<DiceController>().previousdiceCount= GameObject.Find("DiceObject1").GetComponent<DiceController>().currentdiceCount;
            }
            if(gameObject.name.Contains("B"))
            {
                GameObject.Find("DiceObject2").GetComponent<DiceController>().previousdiceCount = GameObject.Find("DiceObject2").GetComponent<DiceController>().currentdiceCount;
                GameObject.Find("DiceObject2").GetComponent<DiceController>().coroutineAllowed = true;
            }
            // Because waypointIndex is one past the pawn's square, an outIndex value of 5 means
            // the pawn stands on waypoints[4].
            StartWayPoint = waypointIndex;
            if (outIndex.Contains(StartWayPoint))
            {
                StartCoroutine(PopUpMessages("OOPS! You are OUT."));
            }
            if(byRun.Contains(StartWayPoint))
            {
                // StartWayPoint is shifted so that the target, StartWayPoint + blocksToWalk,
                // becomes the landing index plus the extra runs. Landing on 7 with blocksToWalk 3
                // gives 7 + 1 - 3 = 5, a target of 8, so the pawn walks one more square.
                if(byRun.IndexOf(StartWayPoint)==0)
                {
                    extrasToAdd = 1;
                    StartCoroutine(PopUpMessages("You Got One ByRun."));
                    StartWayPoint += 1-blocksToWalk;
                    moveAllowed = true;
                }
                else if (byRun.IndexOf(StartWayPoint) == 1 || byRun.IndexOf(StartWayPoint) == 2)
                {
                    extrasToAdd = 2;
                    StartCoroutine(PopUpMessages("You Got Two ByRun."));
                    StartWayPoint += 2 - blocksToWalk;
                    moveAllowed = true;
                }
                else if(byRun.IndexOf(StartWayPoint) == 3 || byRun.IndexOf(StartWayPoint) == 4)
                {
                    extrasToAdd = 4;
                    StartCoroutine(PopUpMessages("Hurray!! You Scored Boundary"));
                    StartWayPoint += 4 - blocksToWalk;
                    moveAllowed = true;
                }
                else if (byRun.IndexOf(StartWayPoint) == 5 || byRun.IndexOf(StartWayPoint) == 6)
                {
                    extrasToAdd = 6;
                    StartCoroutine(PopUpMessages("Woohoo!! You Hit The Six"));
                    StartWayPoint += 6 - blocksToWalk;
                    moveAllowed = true;
                }
                // SetParams below adds extrasToAdd now. When the extra walk ends, this branch runs
                // again and, since none of the extra walks ends on a listed square, SetParams adds
                // blocksToWalk.
                scoreToAdd = false;
            }
            SetParams();
        }
    }
    /// <summary>
    /// A roll is fresh when currentdiceCount is ahead of previousdiceCount. Only then does the
    /// click take tempBlockstoWalk and stop the pawn's particles; otherwise blocksToWalk is 0 and a
    /// walk covers no squares.
    /// </summary>
    private void OnMouseDown()
    {
        GameObject.Find("_GameController").GetComponent<GameController>().MovePlayer(this.gameObject.name);
        if (this.gameObject.name.Contains("A"))
        {
            if (GameObject.Find("DiceObject1").GetComponent<DiceController>().previousdiceCount < GameObject.Find("DiceObject1").GetComponent<DiceController>().currentdiceCount)
            {
                gameObject.GetComponentInChildren<ParticleSystem>().enableEmission = false;

                blocksToWalk = GameObject.Find("DiceObject1").GetComponent<DiceController>().tempBlockstoWalk;
            }
            else
            {
                blocksToWalk = 0;
            }
        }
        if (this.gameObject.name.Contains("B"))
        {
            if (GameObject.Find("DiceObject2").GetComponent<DiceController>().previousdiceCount < GameObject.Find("DiceObject2").GetComponent<DiceController>().currentdiceCount)
            {
                gameObject.GetComponentInChildren<ParticleSystem>().enableEmission = false;
                blocksToWalk = GameObject.Find("DiceObject2").GetComponent<DiceController>().tempBlockstoWalk;
            }
            else
            {
                blocksToWalk = 0;
            }

        }
        
    }
    /// <summary>
    /// This runs at the end of each walk, including the first stop before an extra-run walk and
    /// again when that walk ends.
    /// </summary>
    private void SetParams()
    {
        // These arrays are read again on every call, so they follow whatever the controller holds
        // at that moment.
        playerA = GameObject.Find("_GameController").GetComponent<GameController>().playerA;
        playerB = GameObject.Find("_GameController").GetComponent<GameController>().playerB;
        
        if (gameObject.name.Contains("A"))
        {
            if(scoreToAdd)
            {
                GameController.player1Score += blocksToWalk;
            }
            else
            {
                GameController.player1Score += extrasToAdd;
                scoreToAdd = true;
            }
            // Move has just made the two counts equal, so this holds whenever the walk covered at
            // least one block. A zero-block walk does not pass the turn.
            if (GameObject.Find("DiceObject1").GetComponent<DiceController>().previousdiceCount == GameObject.Find("DiceObject1").GetComponent<DiceController>().currentdiceCount && blocksToWalk>0)
            {
                // Alpha 0 hides team A's dice and alpha 255 shows team B's. The turn labels, flag
                // and team A's score text are updated to match.
                GameObject.Find("DiceObject2").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 255);
                GameObject.Find("DiceObject1").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 0);
                GameObject.Find("_GameController").GetComponent<GameController>().player1MoveText.SetActive(false);
                GameObject.Find("_GameController").GetComponent<GameController>().player2MoveText.SetActive(true);
                GameObject.Find("_GameController").GetComponent<GameController>().backGroundFlag.GetComponent<SpriteRenderer>().sprite= Resources.Load<Sprite>("Flags/" + teamBFlag);
                GameObject.Find("_GameController").GetComponent<GameController>().player1ScoreText.text = GameObject.Find("_GameController").GetComponent<GameController>().teamAName + " Score:" +GameController.player1Score.ToString();
                // This indexes playerB with playerA's length, so both teams must have the same
                // number of pawns.
                for (int i = 0; i < playerA.Length; i++)
                {
                    // Team A's pawns lose their colliders, so OnMouseDown can't fire on them. They
                    // drop to sorting order 1, below team B's pawns at 2.
                    playerA[i].GetComponentInChildren<ParticleSystem>().enableEmission = false;
                    playerA[i].GetComponent<CapsuleCollider2D>().enabled = false;
                    playerA[i].GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
                    playerB[i].GetComponentInChildren<SpriteRenderer>().sortingOrder = 2;
                    playerB[i].GetComponent<CapsuleCollider2D>().enabled = true;
                    playerB[i].GetComponentInChildren<ParticleSystem>().enableEmission = true;
                }
            }
            // The pawn reaches this square once waypointIndex has gone to 100. Turning its
            // collider off stops further clicks on it.
            if (gameObject.transform.position==waypoints[99].position)
            {
                player1WinCount++;
                StartCoroutine(PopUpMessages("Chhers! " + GameObject.Find("_GameController").GetComponent<GameController>().teamAName + " Scores a Centuary."));
                gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
            }
        }
        else
        {
            // Any pawn whose name has no A is scored for team B here.
            if (scoreToAdd)
            {
                GameController.player2Score += blocksToWalk;
            }
            else
            {
                GameController.player2Score += extrasToAdd;
                scoreToAdd = true;
            }
            if (GameObject.Find("DiceObject2").GetComponent<DiceController>().previousdiceCount == GameObject.Find("DiceObject2").GetComponent<DiceController>().currentdiceCount && blocksToWalk>0)
            {
                GameObject.Find("DiceObject1").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 255);
                GameObject.Find("DiceObject2").GetComponent<DiceController>().rend.color = new Color32(255, 255, 255, 0);
                GameObject.Find("_GameController").GetComponent<GameController>().player2MoveText.SetActive(false);
                GameObject.Find("_GameController").GetComponent<GameController>().player1MoveText.SetActive(true);
                GameObject.Find("_GameController").GetComponent<GameController>().backGroundFlag.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + teamAFlag);
                GameObject.Find("_GameController").GetComponent<GameController>().player2ScoreText.text = GameObject.Find("_GameController").GetComponent<GameController>().teamBName + " Score:" + GameController.player2Score.ToString();
                for (int i = 0; i < playerB.Length; i++)
                {
                    playerB[i].GetComponentInChildren<ParticleSystem>().enableEmission = false;
                    playerB[i].GetComponent<CapsuleCollider2D>().enabled = false;
                    playerB[i].GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
                    playerA[i].GetComponentInChildren<SpriteRenderer>().sortingOrder = 2;
                    playerA[i].GetComponent<CapsuleCollider2D>().enabled = true;
                    playerA[i].GetComponentInChildren<ParticleSystem>().enableEmission = true;
                }
            }
            if (gameObject.transform.position == waypoints[99].position)
            {
                player2Wincount++;
                StartCoroutine(PopUpMessages("Chhers! " + GameObject.Find("_GameController").GetComponent<GameController>().teamBName + " Scores a Centuary."));
                // Team B's finish also adds 20 runs to player2Score. This pop-up starts in the
                // same frame as the one above and uses the same text field.
                StartCoroutine(PopUpMessages(GameObject.Find("_GameController").GetComponent<GameController>().teamBName + " Gets Extra 20 runs."));
                GameController.player2Score += 20;
                gameObject.GetComponent<CapsuleCollider2D>().enabled = false; 
            }
        }
    }
    /// <summary>
    /// The message stays on the shared pop-up text for two seconds and is then hidden. The out case
    /// is picked by comparing the text itself, so it must match the string Move passes.
    /// </summary>
    IEnumerator PopUpMessages(string _message)
    {
        GameObject.Find("_GameController").GetComponent<GameController>().popUpMessage.text = _message;
        GameObject.Find("_GameController").GetComponent<GameController>().popUpMessage.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        GameObject.Find("_GameController").GetComponent<GameController>().popUpMessage.text = string.Empty;
        GameObject.Find("_GameController").GetComponent<GameController>().popUpMessage.gameObject.SetActive(false);
        if(_message=="OOPS! You are OUT.")
        {
            // The pawn is hidden only after the two-second message, and the out count rises at
            // that point too.
            this.gameObject.SetActive(false);
            if(this.gameObject.name.Contains("A"))
            {
                outPlayerA++;
                // This is the number of pawns still in play, taken as numberOfPlayers minus the
                // team's outs. The counters are shared by all pawns and reset by SetPlayers.
                GameObject.Find("_GameController").GetComponent<GameController>().player1Live.text ="On Crease : "+(GameObject.Find("_GameController").GetComponent<GameController>().numberOfPlayers-outPlayerA).ToString();
                GameObject.Find("_GameController").GetComponent<GameController>().player1Out.text = "Out : "+outPlayerA.ToString();

            }
            else
            {
                outPlayerB++;
                GameObject.Find("_GameController").GetComponent<GameController>().player2Live.text = "On Crease : " + (GameObject.Find("_GameController").GetComponent<GameController>().numberOfPlayers - outPlayerB).ToString();
                GameObject.Find("_GameController").GetComponent<GameController>().player2Out.text = "Out : " + outPlayerB.ToString();
            }
        }
    }
    IEnumerator PauseToWalk()
    {
        // This pauses Move between squares. If the walk ends while the pause is running, the line
        // after the wait turns moving back on.
        moveAllowed = false;
        // At 60 fps this is about three frames in which Update does not call Move.
        yield return new WaitForSeconds(.05f);
        moveAllowed = true;
    }
}
