/*
 * Plays whole matches through the Play driver. Each test makes a fresh Play, which resets the
 * static scores and counts and lays out scene 0. StartMatch then taps through the menus for India
 * against England, with two pawns and Red and Blue skins. Put, Roll, Move and Land fix squares and
 * die faces, so positions and scores can be checked against Scene0.Square and exact texts. Time
 * moves in 0.02-second frames, and waits of 2.1 seconds pass the two-second delay before an out is
 * counted.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MatchTests
{
    /// <summary>
    /// A pawn counts as tappable while its CapsuleCollider2D is enabled.
    /// </summary>
    static bool Tappable(string pawn) => Find(pawn).GetComponent<CapsuleCollider2D>().enabled;

    [Fact]
    public void ADieRollsOnlyInAMatchAndOnceAMove()
    {
        var play = new Play();
        // Before StartMatch the tap must not start a roll, so coroutineAllowed stays true.
        play.Tap("DiceObject1");
        Assert.True(play.Die(1).coroutineAllowed);
        play.StartMatch();
        play.Tap("DiceObject1");
        // The roll gets one second to finish before its face and its sprite, for example "dice4",
        // are read.
        play.Wait(1);
        int face = play.Die(1).tempBlockstoWalk;
        Assert.InRange(face, 1, 6);
        Assert.Equal("dice" + face, play.Die(1).rend.sprite.name);
        // A second tap before the pawn moves keeps the die at scale 1.5. Once the pawn has moved
        // and six seconds have passed, the same tap is expected to leave another scale.
        play.Tap("DiceObject1");
        Assert.Equal(1.5f, Find("DiceObject1").transform.localScale.x);
        play.Tap("Player1A");
        play.Wait(6);
        play.Tap("DiceObject1");
        Assert.NotEqual(1.5f, Find("DiceObject1").transform.localScale.x);
    }

    [Fact]
    public void AMoveWalksScoresAndPassesTheTurn()
    {
        var play = new Play();
        play.StartMatch();
        // Move forces a roll of 3, so the pawn walks to square 3 and team A scores 3. The turn
        // then passes: die 1 goes transparent, die 2 opaque, the move prompt swaps and the flag
        // turns to England.
        play.Move("Player1A", 3);
        Assert.Equal(Scene0.Square(3), Find("Player1A").transform.position);
        Assert.Equal("India Score:3", Text("Player1ScoreText"));
        Assert.Equal((0f, 1f), (play.Die(1).rend.color.a, play.Die(2).rend.color.a));
        Assert.Null(Find("Player1MoveText"));
        Assert.NotNull(Find("Player2MoveText"));
        Assert.Equal("England", play.Game.backGroundFlag.GetComponent<SpriteRenderer>().sprite.name);
        // Only Player2B is expected to take taps. Tapped with no roll of die 2, it stays on its
        // start point (105, 0) and team B stays on 0.
        Assert.True(Tappable("Player2B") && !Tappable("Player2A"));
        play.Tap("Player2B");
        play.Wait(3);
        Assert.Equal(new Vector3(105, 0), Find("Player2B").transform.position);
        Assert.Equal(0, GameController.player2Score);
    }

    [Fact]
    public void APawnOnAnOutSquareGoesOutTwoSecondsLater()
    {
        var play = new Play();
        play.StartMatch();
        // Square 3 plus a roll of 2 lands on square 5. The message shows at once, but the out
        // count changes only after two seconds.
        play.Land("Player1A", 3, 2);
        Assert.Equal("OOPS! You are OUT.", play.Game.popUpMessage.text);
        Assert.Equal("Out : 0", Text("Player1Out"));
        play.Wait(2.1f);
        Assert.Null(Find("Player1A"));
        Assert.Equal("Out : 1", Text("Player1Out"));
        Assert.Equal("On Crease : 1", Text("Player1Live"));
        // A landing of team B's pawn on square 5 is also expected on team A's labels, taking them
        // to two outs and none on crease.
        play.Move("Player1B", 1);
        play.Land("Player2A", 3, 2);
        play.Wait(2.1f);
        Assert.Equal(("Out : 2", "On Crease : 0"), (Text("Player1Out"), Text("Player1Live")));
    }

    [Fact]
    public void BonusSquaresPayTheirRunsAndWalkOn()
    {
        // Each pair is a bonus square and its runs. For (17, 2) the pawn starts on 15, rolls 2 to
        // reach 17, walks on to 19 and scores 2 + 2 = 4.
        foreach ((int square, int bonus) in new[] { (7, 1), (17, 2), (38, 4), (61, 6) })
        {
            // A fresh Play for each case puts the static score back to 0.
            var play = new Play();
            play.StartMatch();
            play.Put("Player1A", square - 2);
            play.Move("Player1A", 2);
            Assert.Equal(Scene0.Square(square + bonus), Find("Player1A").transform.position);
            Assert.Equal(2 + bonus, GameController.player1Score);
        }
    }

    [Fact]
    public void ARollThatEndsOnSquare100MakesACenturyAndALongerOneIsRefused()
    {
        var play = new Play();
        play.StartMatch();
        // 98 plus 2 ends exactly on 100, so the century message shows and the pawn's collider
        // turns off.
        play.Land("Player1A", 98, 2);
        Assert.Equal("Chhers! India Scores a Centuary.", play.Game.popUpMessage.text);
        Assert.Equal(Scene0.Square(100), Find("Player1A").transform.position);
        Assert.False(Tappable("Player1A"));

        play = new Play();
        play.StartMatch();
        // 98 plus 3 would pass 100, so the pawn is expected to stay on 98.
        play.Put("Player1A", 98);
        play.Move("Player1A", 3);
        Assert.Equal(Scene0.Square(98), Find("Player1A").transform.position);
    }

    [Fact]
    public void ATeamWinsByWipingOutTheOtherOrReachingTheEndWithFewerOuts()
    {
        var play = new Play();
        play.WipeOutTeamA();
        Assert.Equal("England Wins!!", Text("WhoWinsText"));
        Assert.Null(Find("RestartScreen"));
        // The restart screen is expected only after about two seconds have passed.
        play.Wait(2.1f);
        Assert.NotNull(Find("RestartScreen"));

        // Player1B goes out on square 5, then Player1A rolls from 98 to 100 and India is expected
        // to win.
        play = new Play();
        play.StartMatch();
        play.Move("Player1A", 1);
        play.Put("Player1B", 3);
        play.Move("Player1B", 2);
        play.Put("Player1A", 98);
        play.Move("Player1A", 2);
        Assert.Equal("India Wins!!", Text("WhoWinsText"));

        // Both team A pawns go out on square 5, then Player2B rolls from 98 to 100 and England is
        // expected to win.
        play = new Play();
        play.StartMatch();
        play.Land("Player1A", 3, 2);
        play.Land("Player1B", 3, 2);
        play.Wait(2.1f);
        play.Put("Player2B", 98);
        play.Move("Player2A", 2);
        play.Move("Player2B", 2);
        Assert.Equal("England Wins!!", Text("WhoWinsText"));
    }

    [Fact]
    public void RestartSetsUpANewMatch()
    {
        var play = new Play();
        play.WipeOutTeamA();
        play.Wait(2.1f);
        // Restart puts every pawn back on its start point and clears both scores and the result.
        // Team A gets the first turn, with die 1 opaque, and outs count again from 0.
        play.Tap("Restart");
        Assert.Equal(new Vector3(-15, 0), Find("Player2A").transform.position);
        Assert.Equal((0, 0), (GameController.player1Score, GameController.player2Score));
        Assert.Null(Find("WhoWinsText"));
        Assert.Equal((1f, 0f), (play.Die(1).rend.color.a, play.Die(2).rend.color.a));
        play.Move("Player1A", 2);
        Assert.Equal(Scene0.Square(2), Find("Player1A").transform.position);
        play.Move("Player1B", 1);
        play.Land("Player1A", 3, 2);
        play.Wait(2.1f);
        Assert.Equal("Out : 1", Text("Player1Out"));
    }

    [Fact]
    public void HomeLaysOutSceneZeroAgain()
    {
        var play = new Play();
        play.WipeOutTeamA();
        play.Wait(2.1f);
        GameController finished = play.Game;
        play.Tap("Home");
        // LoadScene only records the index, and the scene is laid out at the end of a frame, so
        // one frame is enough to get a new GameController.
        play.Wait(0.02f);
        Assert.NotSame(finished, play.Game);
        Assert.NotNull(Find("PlayScreen"));
        Assert.Null(Find("RestartScreen"));
        Assert.Null(Find("Player1B"));
        // Home also resets the static counts, so a team picked in the new menu goes to team A
        // again.
        Assert.Equal((0, 0, 0, 0), (GameController.player1Score, GameController.player2Score, GameController.teamcount, GameController.skincount));
        play.Tap("Play", "India");
        Assert.Equal("India", play.Game.teamAName);
    }
}
