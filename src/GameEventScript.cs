/*
 * Holds the score-driven rules shared by the other scripts, all of which read logic.playerScore.
 * gravityControl, called each frame by BirdScript, flips gravity and flap direction inside
 * randomly scheduled score windows and drives the gravity warnings. pipeRotation picks pipe tilt
 * angles. pipeMoveSpeedControl and pipeSpawnRateControl turn the score into speed levels and spawn
 * intervals, and also toggle the speed-up notice as a side effect. coinAmount holds the coin
 * balance that CoinScript increments.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEventScript : MonoBehaviour
{
    // Components
    public BirdScript bird;
    public LogicScript logic;
    public SoundEffectsPlayer sfxplayer;
    public GameObject antiGravityWarning, antiGravityNotice, speedUpNotice;
    public Text antiGravityWarningText, antiGravityNoticeText;

    // Gravity Control
    [Header("Gravity Control")]
    public int defaultActivateScore_gravityControl;
    /// <summary>
    /// The inverted-gravity window covers scores from activateScore up to, but not including,
    /// deactivateScore. An activateScore of 0 means no window is scheduled yet.
    /// </summary>
    public int activateScore, deactivateScore;
    /// <summary>
    /// hasGeneratedNext is cleared inside a window, so the first frame after the window schedules
    /// the next one.
    /// </summary>
    public bool hasGeneratedNext, isGravityUp;

    // Pipes Rotation
    [Header("Pipes Rotation")]
    public int scoreStartRotate;
    public float rotateProb; // 0.0f - 1.0f

    // Pipes Move Speed
    [Header("Pipes Move Speed")]
    public int scoreStartToSpeedUp;
    public int scoreToSpeed;
    public int speedIncrementEachTime;

    // Currency System
    [Header("Currency System")]
    public float coinSpawnRate;
    public int coinAmount;

    // Init Situation
    public void gravityControl()
    {
        // With defaultActivateScore_gravityControl at 20, the first window starts at a score of
        // 20–29 (the int max is exclusive) and lasts 10–19 points.
        if (activateScore == 0)
        {
            activateScore = Random.Range(defaultActivateScore_gravityControl, defaultActivateScore_gravityControl + 10);
            deactivateScore = activateScore + Random.Range(10, 20);
            hasGeneratedNext = true;
            PlayerPrefs.SetInt("gravityChangeActivateScore", activateScore);
        }

        if (logic.playerScore >= activateScore && logic.playerScore < deactivateScore)
        {
            hasGeneratedNext = false;
            // A negative gravityScale makes the bird fall upward, so the flap is turned downward
            // to match.
            bird.birdRigidBody.gravityScale = bird.birdGravity * (-1);
            isGravityUp = true;
            if (Input.GetKeyDown(KeyCode.Space) && bird.birdIsAlive == true)
            {
                bird.birdRigidBody.velocity = Vector2.down * bird.flapStrength;
                sfxplayer.JumpSFX();
            }
        }
        else
        {
            bird.birdRigidBody.gravityScale = bird.birdGravity;
            isGravityUp = false;
            if (Input.GetKeyDown(KeyCode.Space) && bird.birdIsAlive == true)
            {
                bird.birdRigidBody.velocity = Vector2.up * bird.flapStrength;
                sfxplayer.JumpSFX();
            }
            if (hasGeneratedNext == false)
            {
                // The next window starts 10–19 points after the score at which the last one ended.
                activateScore = Random.Range(logic.playerScore + 10, logic.playerScore + 20);
                deactivateScore = activateScore + Random.Range(10, 20);
                hasGeneratedNext = true;
                PlayerPrefs.SetInt("gravityChangeActivateScore", activateScore);
            }
        }

        // Notice for comapre value between playerScore and next trigger score
        if (logic.playerScore - activateScore < 0 && logic.playerScore - activateScore >= -3) // Activate Warning
        {
            // Differences of -3 to -1 mean the window opens in 3 to 1 points; e.g. score 22 with
            // activateScore 25 gives -3. The branch below does the same for the window's end.
            switch (logic.playerScore - activateScore)
            {
                case -3:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 3 PIPES!!!";
                    break;
                case -2:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 2 PIPES!!!";
                    break;
                case -1:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 1 PIPE!!!";
                    break;
            }
            antiGravityWarning.SetActive(true);
        }
        else if (logic.playerScore - deactivateScore < 0 && logic.playerScore - deactivateScore >= -3)  // Deactivate Warning
        {
            switch (logic.playerScore - deactivateScore)
            {
                case -3:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 3 PIPES!!!";
                    break;
                case -2:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 2 PIPES!!!";
                    break;
                case -1:
                    antiGravityWarningText.text = "GRAVITY CHANGE AFTER 1 PIPE!!!";
                    break;
            }
            antiGravityWarning.SetActive(true);
        }
        else if (logic.playerScore == activateScore || logic.playerScore == deactivateScore)
        {
            // On the exact start or end score the countdown is swapped for the notice; every other
            // score hides both.
            antiGravityWarning.SetActive(false);
            antiGravityNotice.SetActive(true);
        }
        else
        {
            antiGravityWarning.SetActive(false);
            antiGravityNotice.SetActive(false);
        }

        // Check the bird whether is alive
        if (bird.birdIsAlive == false)
        {
            // Runs last, so a dead bird hides both regardless of the branches above.
            antiGravityWarning.SetActive(false);
            antiGravityNotice.SetActive(false);
        }
    }

    // Pipes Rotation
    public float pipeRotation()
    {
        // Below scoreStartRotate, pipes stay straight. Above it, rotateProb is the chance of
        // returning 0, since rotation happens only when k ≥ rotateProb.
        if (logic.playerScore >= scoreStartRotate)
        {
            float k = Random.value;
            if (k >= rotateProb)
            {
                // Gives -30 to 30 degrees, with negatives wrapped into 330–360; e.g. a draw of 45
                // gives -15, returned as 345.
                float rotation = 30f - Random.Range(0, 60f);
                if (rotation < 0)
                {
                    rotation += 360f;
                }
                return rotation;
            }
            else
                return 0;
        }
        else
            return 0;
    }

    // Pipes Move Speed
    public int pipeMoveSpeedControl(int inputSpeed)
    {
        // Load the text control
        Text upwardNoticeText = speedUpNotice.GetComponent<Text>();

        // Level n counts the speed-ups reached, the first at scoreStartToSpeedUp itself. With
        // start 10 and step 10, score 35 gives m = 25, f = 5, n = 3, so the speed is inputSpeed +
        // 3 × speedIncrementEachTime. scoreToSpeed must be positive, since a zero divisor makes
        // the integer % throw.
        if (logic.playerScore >= scoreStartToSpeedUp)
        {
            // Equations to calculate the speed's level
            int m = logic.playerScore - scoreStartToSpeedUp;
            int f = m % scoreToSpeed;
            int n = (m - f) / scoreToSpeed + 1;
            // b counts points to the next speed-up, and is 0 at the speed-up itself; at score 35,
            // starting at 10 with step 10, that is 5.
            int b = (scoreToSpeed - f) % scoreToSpeed;

            // Determining the timing of the Notice appears
            switch (b)
            {
                // b counts down from 3 to 1, and 0 marks the speed-up score itself; with step 10
                // and score 37, f = 7 and b = 3.
                case 3:
                    upwardNoticeText.text = "SPEED UP IN 3 PIPES!!!";
                    speedUpNotice.SetActive(true);
                    break;
                case 2:
                    upwardNoticeText.text = "SPEED UP IN 2 PIPES!!!";
                    speedUpNotice.SetActive(true);
                    break;
                case 1:
                    upwardNoticeText.text = "SPEED UP IN 1 PIPE!!!";
                    speedUpNotice.SetActive(true);
                    break;
                case 0:
                    upwardNoticeText.text = "SPEED UP!!!";
                    speedUpNotice.SetActive(true);
                    break;
                default:
                    speedUpNotice.SetActive(false);
                    break;
            }
            return inputSpeed + (speedIncrementEachTime * n);
        }
        else
        {
            // Determining the timing of the Notice appears
            switch (scoreStartToSpeedUp - logic.playerScore)
            {
                // Before the first speed-up, the same countdown runs on the points still missing,
                // and the speed is returned unchanged.
                case 3:
                    upwardNoticeText.text = "SPEED UP IN 3 PIPES!!!";
                    speedUpNotice.SetActive(true);
                    break;
                case 2:
                    upwardNoticeText.text = "SPEED UP IN 2 PIPES!!!";
                    speedUpNotice.SetActive(true);
                    break;
                case 1:
                    upwardNoticeText.text = "SPEED UP IN 1 PIPE!!!";
                    speedUpNotice.SetActive(true);
                    break;
                default:
                    speedUpNotice.SetActive(false);
                    break;
            }
            return inputSpeed;
        }
    }

    // Pipes Spawn Control
    public float pipeSpawnRateControl(float inputRate)
    {
        // Past the start, the input rate is ignored and the interval becomes 2 × 0.6^n: 1.2 at
        // level 1, 0.72 at level 2, and about 0.43 at level 3.
        if (logic.playerScore >= scoreStartToSpeedUp)
        {
            float m = logic.playerScore - scoreStartToSpeedUp;
            float f = m % scoreToSpeed;
            float n = (m - f) / scoreToSpeed + 1;
            float span = rateCalculation(n, 0.6f);
            // 0.5 is added for the 3 pipes after each speed-up.
            if (f <= 3 && f > 0)
                span += 0.5f;

            return span;
        }
        else if (scoreStartToSpeedUp - logic.playerScore <= 3)
        {
            // Reached only when the score is 1–3 below the start, adding the same extra 0.5 during
            // the countdown.
            return inputRate + 0.5f;
        }
        else
            return inputRate;
    }

    /// <summary>
    /// For a below 1 the result shrinks as x grows; x = 0 gives 2.
    /// </summary>
    public float rateCalculation(float x, float a)
    {
        return 2 * Mathf.Pow(a, x);
    }
}
