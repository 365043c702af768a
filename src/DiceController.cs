/*
 * Rolls a clickable dice sprite. A click starts the RollTheDice coroutine only while the
 * _GameController object's game has started, is not over, and no roll is running. The coroutine
 * shows 31 random sides 0.02 seconds apart while growing the scale, then stores the last side plus
 * one in tempBlockstoWalk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiceController : MonoBehaviour
{
    public bool coroutineAllowed = true;

    private Sprite[] diceSides;

    [HideInInspector]
    public SpriteRenderer rend;

    [HideInInspector]
    public string whosTurn;

    public int tempBlockstoWalk;

    public int currentdiceCount = 0;
    public int previousdiceCount = 0;

    void Start()
    {
        rend = GetComponentInChildren<SpriteRenderer>();
        diceSides = Resources.LoadAll<Sprite>("DiceSides/");
        rend.sprite = diceSides[5];
    }

    private void OnMouseDown()
    {
        currentdiceCount++;

        if (!GameObject.Find("_GameController").GetComponent<GameController>().gameOver)
        {
            if (coroutineAllowed == true)
            {
                if (GameObject.Find("_GameController").GetComponent<GameController>().gameStart)
                {
                    StartCoroutine("RollTheDice");
                }
            }
        }
    }

    private IEnumerator RollTheDice()
    {
        // Blocks further clicks from starting a second roll; nothing in this class sets it back to
        // true.
        coroutineAllowed = false;
        int randomDiceSide = 0;
        for (int i = 0; i <= 30; i++)
        {
            randomDiceSide = Random.Range(0, 6);
            rend.sprite = diceSides[randomDiceSide];
            this.gameObject.transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(transform.localScale.x + 0.03f, transform.localScale.y + 0.03f, 1) , 50f * Time.deltaTime);

            yield return new WaitForSeconds(0.02f);
        }
        // Random.Range gives an index from 0 to 5, which becomes 1 to 6, so index 3 means walking
        // 4 blocks.
        tempBlockstoWalk = randomDiceSide + 1;

        this.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }
}
