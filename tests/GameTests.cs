/*
 * Drives the Game scene through Play, which wipes the prefs, boots the main menu and clicks Play,
 * then feeds commands such as "space", "wait N" and "click Name" and reads back objects, texts and
 * printed sound lines. The first tests play whole runs and check what the player sees. The later
 * ones set fields or call LogicScript and GameEventScript methods directly to pin exact
 * thresholds. Every test starts from Play.Game, so prefs and scene are fresh each time. Several
 * call Play.Hover first so the bird lives through long runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The Game scene's jobs, reached from the main menu as a player does, then the rules they rest on.
/// </summary>
public class GameTests
{
    [Fact]
    public void ASpacePressStartsTheRun()
    {
        Play.Game();
        // The start prompt exists as an object until space is pressed; five frames after the flap
        // the bird is already above y = 0.
        Assert.True(Play.Shown("Press Space To Begin"));
        Play.Run("space", "wait 5");
        Assert.False(Play.Shown("Press Space To Begin"));
        Assert.True(Play.Get<Transform>("Bird").position.y > 0);
    }

    [Fact]
    public void AFlapPushesTheBirdUpWithAJumpClipAndTiltsItWithinItsLimits()
    {
        Play.Game();
        // Run returns the console text of its commands, which is where each played clip shows as a
        // "sound: name" line.
        string printed = Play.Run("space", "wait 20");
        Transform bird = Play.Get<Transform>("Bird");
        Assert.Contains("sound: jump0", printed);
        Assert.True(bird.position.y > 1);
        // The limits are applied on the frame after they are passed: 4 degrees at the most.
        Assert.InRange(bird.eulerAngles.z, 1f, 30f + 4f);
        // After 100 more frames of falling, the tilt has wrapped round to the downward limit near
        // 300 degrees, again with up to 4 degrees of overshoot below it.
        Play.Run("wait 100");
        Assert.InRange(bird.eulerAngles.z, 300f - 4f, 301f);
    }

    [Fact]
    public void PipesAndCloudsSpawnScrollAndGoAndStopWhenTheBirdDies()
    {
        Play.Game();
        // Hover zeroes gravity, flap and pipe height, so the bird stays alive while every pipe
        // passes it.
        BirdScript bird = Play.Hover();
        Play.Run("space");
        // The first space spawns exactly one pipe and three clouds at once.
        GameObject first = Play.Roots("Pipe(Clone)").Single();
        Assert.Equal(3, Play.Roots("Cloud(Clone)").Length);
        Play.Run("wait 49");
        // The scroll is checked by position after 49 frames, to two decimals, rather than by
        // reading a speed.
        Assert.Equal(20f, first.transform.position.x, 2);
        Play.Run("wait 60");
        // By 109 frames a second pipe exists, and by 409 the first has left the scene while a
        // fourth cloud has appeared.
        Assert.Equal(2, Play.Roots("Pipe(Clone)").Length);
        Play.Run("wait 300");
        Assert.DoesNotContain(first, Play.Roots("Pipe(Clone)"));
        Assert.Equal(4, Play.Roots("Cloud(Clone)").Length);

        // Raising the bird to y = 20 puts it past the death line, which lies between 13.4 and 13.5
        // as TheBirdDiesOnAPipeOrPastTheDeathLine shows; from then on no pipe or cloud may change
        // its x.
        bird.transform.position = new Vector3(0, 20, 0);
        Play.Run("wait 1");
        GameObject[] moving = Play.Roots("Pipe(Clone)").Concat(Play.Roots("Cloud(Clone)")).ToArray();
        float[] before = moving.Select(o => o.transform.position.x).ToArray();
        Play.Run("wait 20");
        Assert.Equal(before, moving.Select(o => o.transform.position.x));
    }

    [Fact]
    public void PassingThroughAPipeScoresRaisesTheBestAndPlaysTheScoredClip()
    {
        Play.Game();
        BirdScript bird = Play.Hover();
        // With Hover the bird flies level through the gap, and 160 frames are enough for the first
        // pipe to pass it and score once.
        string printed = Play.Run("space", "wait 160");
        Assert.True(bird.birdIsAlive);
        Assert.Equal("1", Play.Text("Canvas/Score"));
        // The shown best follows the run's score because it beats the saved best, which is 0 after
        // the wiped prefs.
        Assert.Equal("Highest Score: 1", Play.Text("Highest Score"));
        Assert.Contains("sound: scored", printed);
    }

    [Fact]
    public void FallingOutEndsTheRunWithTheAwardTheDeadClipAndTheSavedBest()
    {
        Play.Game();
        // Coins saved before the run are kept and the award is added to them: 3 + 25 / 10 = 5.
        PlayerPrefs.SetInt("coinAmount", 3);
        Play.Run("space");
        // addScore stands in for flying through 25 pipes; without Hover the bird falls out within
        // the next 100 frames.
        Play.Get<LogicScript>("Logic Manager").addScore(25);
        string printed = Play.Run("wait 100");
        Assert.True(Play.Shown("Game Over Screen"));
        // Single makes the test fail if the dead clip plays more than once for the one death.
        Assert.Single(Regex.Matches(printed, "sound: dead0"));
        Assert.Equal("Award: 2 Coins", Play.Text("Award"));
        Assert.Equal(5, PlayerPrefs.GetInt("coinAmount"));
        // totalEarnedCoinAmount counts only this award, not the 3 coins held before.
        Assert.Equal(2, PlayerPrefs.GetInt("totalEarnedCoinAmount"));
        Assert.Equal(25, PlayerPrefs.GetInt("HighestScore"));
    }

    [Fact]
    public void CoinsAreSpawnedAndCollectedIntoTheRunAndTheSavedTotal()
    {
        Play.Game();
        Play.Hover();
        // A zero coin offset puts coins at the gap's height, right where the hovering bird flies.
        Play.Get<CoinSpawnScript>("Coin Spawner").coinHeightOffset = 0;
        Play.Run("space", "wait 3000");
        int earned = Play.Get<LogicScript>("Logic Manager").coinEarned;
        Assert.True(earned > 0);
        Assert.Equal(earned.ToString(), Play.Text("Canvas/Coins"));
        // coinAmount started at 0, so it ends equal to what this run collected.
        Assert.Equal(earned, PlayerPrefs.GetInt("coinAmount"));
    }

    [Fact]
    public void GravityIsReversedWithinItsWindowWithWarningsANoticeAndIcons()
    {
        Play.Game();
        Play.Run("space");
        GameEventScript gameEvent = Play.Get<GameEventScript>("Game Event");
        LogicScript logic = Play.Get<LogicScript>("Logic Manager");
        Rigidbody2D body = Play.Get<Rigidbody2D>("Bird");
        // Moves the gravity window to scores 5 to 10, so the test reaches it with addScore instead
        // of real pipes.
        gameEvent.activateScore = 5;
        gameEvent.deactivateScore = 10;
        Assert.True(Play.Shown("Gravity Down"));

        // At score 2 three pipes remain before 5, so the warning says PIPES; at score 4 one
        // remains and it says PIPE.
        logic.addScore(2);
        Play.Run("wait 1");
        Assert.Equal("GRAVITY CHANGE AFTER 3 PIPES!!!", Play.Text("Gravity Warning"));
        logic.addScore(2);
        Play.Run("wait 1");
        Assert.Equal("GRAVITY CHANGE AFTER 1 PIPE!!!", Play.Text("Gravity Warning"));
        // At score 5 the change takes hold on the next frame: the scale becomes -4, the warning
        // gives way to the notice, the icons swap, and the space flap leaves velocity.y below
        // zero.
        logic.addScore(1);
        Play.Run("space");
        Assert.False(Play.Shown("Gravity Warning"));
        Assert.True(Play.Shown("Gravity Notice"));
        Assert.Equal(-4, body.gravityScale);
        Assert.True(body.velocity.y < 0);
        Assert.True(Play.Shown("Gravity Up"));
        Assert.False(Play.Shown("Gravity Down"));

        // Score 7 is three pipes before deactivateScore 10, so the same warning counts down to the
        // switch back.
        logic.addScore(2);
        Play.Run("wait 1");
        Assert.Equal("GRAVITY CHANGE AFTER 3 PIPES!!!", Play.Text("Gravity Warning"));
        // At 10 the scale returns to 4 and the next window start is picked from 20 to 29.
        logic.addScore(3);
        Play.Run("wait 1");
        Assert.Equal(4, body.gravityScale);
        Assert.True(Play.Shown("Gravity Down"));
        Assert.InRange(gameEvent.activateScore, 20, 29);
    }

    [Fact]
    public void FromTheirThresholdsPipesTiltAndScrollFaster()
    {
        Play.Game();
        Play.Hover();
        Play.Run("space");
        // Same rotateProb as in PipesTiltOnlyFromTheirThresholdAndWithinThirtyDegrees; score 20 is
        // past both the speed and the tilt thresholds.
        Play.Get<GameEventScript>("Game Event").rotateProb = 0;
        Play.Get<LogicScript>("Logic Manager").addScore(20);
        GameObject first = Play.Roots("Pipe(Clone)").Single();
        float x = first.transform.position.x;
        Play.Run("wait 50");
        // The pipe already on screen moves at the new speed too, 14 units over 50 frames.
        Assert.Equal(x - 14, first.transform.position.x, 2);
        Play.Run("wait 40");
        Assert.NotEqual(0, Play.Roots("Pipe(Clone)").Last().transform.eulerAngles.z);
    }

    [Fact]
    public void RestartKeepsTheSettingAndTheMenuLeavesOneFreshSetting()
    {
        Play.Game();
        // SETTING is a root object brought over from the menu; Restart must keep this very object,
        // while Menu must replace it with a new one.
        GameObject setting = Play.Roots("SETTING").Single();
        Play.Run("space");
        Play.Get<LogicScript>("Logic Manager").addScore(3);
        // The bird dies within 100 frames, which brings up the Restart button.
        Play.Run("wait 100", "click Restart");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Play.Get<LogicScript>("Logic Manager").playerScore);
        Assert.Equal("0", Play.Text("Canvas/Score"));
        Assert.Same(setting, Play.Roots("SETTING").Single());

        Play.Run("space", "wait 100", "click Menu");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.NotSame(setting, Play.Roots("SETTING").Single());
    }

    /// <summary>
    /// The context command runs as the inspector's context menu does and must clear both the saved
    /// pref and the manager's field.
    /// </summary>
    [Fact]
    public void ResetHighestScoreFromTheContextMenu()
    {
        Play.Game();
        PlayerPrefs.SetInt("HighestScore", 42);
        Play.Run("wait 1", "context Reset Highest Score");
        Assert.Equal(0, PlayerPrefs.GetInt("HighestScore"));
        Assert.Equal(0, Play.Get<LogicScript>("Logic Manager").highestScore);
    }

    [Fact]
    public void TheBirdDiesOnAPipeOrPastTheDeathLine()
    {
        Play.Game();
        BirdScript bird = Play.Hover();
        Play.Run("space");
        // 13.4 survives a frame and 13.5 does not, so the death line lies between them.
        bird.transform.position = new Vector3(0, 13.4f, 0);
        Play.Run("wait 1");
        Assert.True(bird.birdIsAlive);
        bird.transform.position = new Vector3(0, 13.5f, 0);
        Play.Run("wait 1");
        Assert.False(bird.birdIsAlive);

        // A second fresh game, because the first bird is now dead.
        Play.Game();
        bird = Play.Hover();
        Play.Run("space");
        // Moving the only pipe to y = 8 at x = 0 puts part of the pipe, not its gap, over the bird
        // at y = 0, and the bird dies within a frame.
        Play.Roots("Pipe(Clone)").Single().transform.position = new Vector3(0, 8, 0);
        Play.Run("wait 1");
        Assert.False(bird.birdIsAlive);
    }

    [Fact]
    public void TheAwardIsAWholeTenthOfTheScoreAndTheBestRisesOnlyWhenBeaten()
    {
        Play.Game();
        PlayerPrefs.SetInt("HighestScore", 12);
        Play.Run("space");
        LogicScript logic = Play.Get<LogicScript>("Logic Manager");
        // Score 9 gives 9 / 10 = 0 coins and does not beat the saved 12, so the best stays 12.
        logic.addScore(9);
        logic.coinAward();
        Assert.Equal("Highest Score: 12", Play.Text("Highest Score"));
        Assert.Equal("Award: 0 Coins", logic.awardText.text);
        // Score 19 gives 19 / 10 = 1 coin and beats 12, so the best becomes 19.
        logic.addScore(10);
        logic.coinAward();
        Assert.Equal("Highest Score: 19", Play.Text("Highest Score"));
        Assert.Equal("Award: 1 Coins", logic.awardText.text);
    }

    [Fact]
    public void ACoinThatAPipeOverlapsIsRemovedAndOneInTheGapStays()
    {
        Play.Game();
        // One frame spawns the first pipe, whose position anchors the two test coins.
        Play.Run("wait 1");
        GameObject coin = Play.Get<CoinSpawnScript>("Coin Spawner").coin;
        Vector3 pipe = Play.Roots("Pipe(Clone)").Single().transform.position;
        // pipe + (1, 10) sits inside a part of the pipe, while pipe + (1, 0) sits in its gap at
        // the same x.
        GameObject inPipe = Object.Instantiate(coin, pipe + new Vector3(1, 10, 0), Quaternion.Euler(Vector3.zero));
        GameObject inGap = Object.Instantiate(coin, pipe + new Vector3(1, 0, 0), Quaternion.Euler(Vector3.zero));
        Play.Run("wait 1");
        Assert.DoesNotContain(inPipe, Play.Roots("Coin(Clone)"));
        Assert.Contains(inGap, Play.Roots("Coin(Clone)"));
    }

    [Fact]
    public void SpeedAndSpawnRateStepUpFromTheThresholdWithNoticesBefore()
    {
        Play.Game();
        Play.Run("wait 1");
        GameEventScript gameEvent = Play.Get<GameEventScript>("Game Event");
        LogicScript logic = Play.Get<LogicScript>("Logic Manager");
        // Each row is a score, then what pipeMoveSpeedControl(10) and pipeSpawnRateControl(2) must
        // return, then the notice expected at that score, null meaning hidden.
        var steps = new (int score, int speed, float rate, string notice)[]
        {
            (6, 10, 2f, null), (7, 10, 2.5f, "SPEED UP IN 3 PIPES!!!"), (9, 10, 2.5f, "SPEED UP IN 1 PIPE!!!"),
            (11, 12, 1.7f, null), (18, 12, 1.2f, "SPEED UP IN 2 PIPES!!!"), (20, 14, 0.72f, "SPEED UP!!!"),
        };
        foreach ((int score, int speed, float rate, string notice) in steps)
        {
            // Sets the score field directly, so each row is read without passing pipes or calling
            // addScore.
            logic.playerScore = score;
            Assert.Equal(speed, gameEvent.pipeMoveSpeedControl(10));
            Assert.Equal(rate, gameEvent.pipeSpawnRateControl(2), 3);
            Assert.Equal(notice != null, gameEvent.speedUpNotice.activeSelf);
            if (notice != null)
                Assert.Equal(notice, Play.Text("Speed Up Notice"));
        }
    }

    [Fact]
    public void PipesTiltOnlyFromTheirThresholdAndWithinThirtyDegrees()
    {
        Play.Game();
        Play.Run("wait 1");
        GameEventScript gameEvent = Play.Get<GameEventScript>("Game Event");
        // With rotateProb 0, score 19 gives no tilt, while 20 gives an angle within 30 degrees
        // either way; a small negative tilt reads as over 330.
        gameEvent.rotateProb = 0;
        gameEvent.logic.playerScore = 19;
        Assert.Equal(0, gameEvent.pipeRotation());
        gameEvent.logic.playerScore = 20;
        float rotation = gameEvent.pipeRotation();
        Assert.True(rotation <= 30 || rotation > 330);
    }

    [Fact]
    public void EachDeathEarnsTheHiddenAchievementThatItFits()
    {
        Play.Game();
        Play.Run("space");
        LogicScript logic = Play.Get<LogicScript>("Logic Manager");
        // Read before any score is added, so it matches the window start saved for this run.
        int gravityScore = PlayerPrefs.GetInt("gravityChangeActivateScore");
        // Score 0 earns only 19, adding the gravity start earns 17 as well, and topping up to 30
        // earns 18; each gameOver keeps what earlier ones earned.
        logic.gameOver();
        Assert.Equal(new[] { 0, 0, 1 }, new[] { 17, 18, 19 }.Select(i => PlayerPrefs.GetInt("achievement" + i + "Done")));
        logic.addScore(gravityScore);
        logic.gameOver();
        Assert.Equal(new[] { 1, 0, 1 }, new[] { 17, 18, 19 }.Select(i => PlayerPrefs.GetInt("achievement" + i + "Done")));
        logic.addScore(30 - gravityScore);
        logic.gameOver();
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 17, 18, 19 }.Select(i => PlayerPrefs.GetInt("achievement" + i + "Done")));
    }
}
