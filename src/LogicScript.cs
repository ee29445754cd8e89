using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This script manages the in game score and highest score, coins collected/earned
/// It also controls for highest achievements detection
/// It also displays the game over screen and restart the game, go back to the main menu/statistics
/// </summary>
public class LogicScript : MonoBehaviour
{
    public Text scoreText;
    public Text highestScoreText;
    public Text coinEarnedText;

    public GameObject gameOverScreen;

    public GameObject pressSpaceToBegin_guide;

    public GameEventScript gameEvent;

    public Text awardText;

    public int playerScore;
    public int highestScore;
    public bool isStarted;
    public int coinEarned;

    //########## Built-in Methods ##########
    void Start()
    {
        readHighestScore(); //Read highest score onto the text on game over screen
        // The shared coin total is loaded from prefs so coinAward adds to the saved amount, not to
        // zero.
        gameEvent.coinAmount = PlayerPrefs.GetInt("coinAmount");
        coinEarnedText.text = coinEarned.ToString();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Pipes, spawner and score all wait on isStarted, so nothing moves until the first
            // Space press.
            isStarted = true;
            pressSpaceToBegin_guide.SetActive(false);
        }

        coinEarnedText.text = coinEarned.ToString();
    }

    //########## SCORE COUNTER ##########
    //Read mechanism
    public void readHighestScore()
    {
        // A missing key reads as 0, so a fresh install starts with a best score of 0.
        highestScore = PlayerPrefs.GetInt("HighestScore");
        PlayerPrefs.Save();
        highestScoreText.text = "Highest Score: " + highestScore.ToString();
    }

    //Add score
    public void addScore(int scoreToAdd)
    {
        playerScore += scoreToAdd;
        scoreText.text = playerScore.ToString();

        //Update highest score
        if (playerScore >= highestScore)
        {
            highestScore = playerScore;
            PlayerPrefs.Save();
        }
        highestScoreText.text = "Highest Score: " + highestScore.ToString();
    }

    //Reset highest score
    [ContextMenu("Reset Highest Score")]
    public void resetHighestScore()
    {
        Debug.Log("[Reset Highest Score]");
        PlayerPrefs.SetInt("HighestScore", 0);
        highestScore = 0;
        PlayerPrefs.Save();
    }

    //########## GAME OVER ##########
    //Game Over
    public void gameOver()
    {
        gameOverScreen.SetActive(true);

        hiddenAchievementDetection(); //Check for achievements

        // The best score is persisted here, after achievements run, so quitting mid-run loses a
        // new record.
        PlayerPrefs.SetInt("HighestScore", highestScore);
        PlayerPrefs.Save();
    }

    //Restart game
    public void restartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //Main Menu
    public void backToMainMenu()
    {
        // Assumes the main menu sits one build index before this scene.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        // Destroys the persistent settings object so the menu scene's own copy is the only one
        // left.
        Destroy(GameObject.FindGameObjectWithTag("Settings"));
    }

    //########## COINS AWARD ##########
    public void coinAward()
    {
        // Integer division: 25 points gives 2 coins, and scores under 10 give none.
        int award = playerScore / 10;
        gameEvent.coinAmount += award;
        coinEarned += award;
        awardText.text = "Award: " + award.ToString() + " Coins";
        // Written without Save, so these values persist only on a later Save or a normal quit.
        PlayerPrefs.SetInt("coinAmount", gameEvent.coinAmount);
        int totalEarnedCoinAmount = PlayerPrefs.GetInt("totalEarnedCoinAmount");
        PlayerPrefs.SetInt("totalEarnedCoinAmount", totalEarnedCoinAmount + award);
    }

    //########## HIDDEN ACHIEVEMENTS ##########
    private void hiddenAchievementDetection()
    {
        if (playerScore == 0)
        {
            PlayerPrefs.SetInt("achievement19Done", 1); //Die without passing through any pipes
        }

        // Only matches when the run ends at the exact score stored for the gravity change; the
        // reset value of 9999 keeps it from matching early.
        if (playerScore == PlayerPrefs.GetInt("gravityChangeActivateScore"))
        {
            PlayerPrefs.SetInt("achievement17Done", 1); //Die when the gravity is changing
        }

        // Any nonzero multiple of 30, e.g. 30 or 60; zero is excluded because it is the no-pipes
        // case.
        if ((playerScore % 30 == 0) && playerScore != 0)
        {
            PlayerPrefs.SetInt("achievement18Done", 1); //Die when the speed is increasing
        }

        if (PlayerPrefs.GetInt("isGoneWild") == 1)
        {
            PlayerPrefs.SetInt("achievement20Done", 1);
        }
    }
}
