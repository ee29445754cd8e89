/*
 * Tracks 21 achievements saved as PlayerPrefs flags and shows them in a UI list. Start fills the
 * heading and description lists, then binds each "Achievements Content/Item (i)" scene object and
 * paints it from its saved flag. Every frame, achievementChecking reads coin totals, purchases,
 * the highest score and separate event flags from PlayerPrefs. For each goal met it sets the
 * matching "_achievementIsDone" + index key to 1 and raises callChecking, so itemIsDoneCheck
 * repaints the list in that same frame. Flags are only ever set to 1 here, so an earned
 * achievement stays earned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsManager : MonoBehaviour
{
    // Achievement data items
    public int achievementsAmount = 21;
    public List<GameObject> achievementsList = new List<GameObject>();
    public List<GameObject> achievementFrame = new List<GameObject>();
    public List<GameObject> achievementImage = new List<GameObject>();
    public List<string> achievementHeading = new List<string>();
    public List<string> achievementDescription = new List<string>();
    /// <summary>
    /// Set by achievementChecking and cleared by Update after one repaint. The checks rerun every
    /// frame, so it is raised again on every frame in which any condition holds.
    /// </summary>
    public bool callChecking;

    // Others
    void Start()
    {
        // Must run first, because itemInitialization reads achievementHeading and
        // achievementDescription by index.
        itemContentInitialization();
        itemInitialization();
    }

    void Update()
    {
        // Runs before the flag test so that flags written this frame are repainted in the same
        // frame.
        achievementChecking();
        if (callChecking)
        {
            itemIsDoneCheck();
            callChecking = false;
        }
    }

    /// <summary>
    /// Builds the two text lists in parallel. Index i of each belongs to item i and to the
    /// "_achievementIsDone" + i key, so an entry's position, not its text, ties it to its condition
    /// in achievementChecking.
    /// </summary>
    private void itemContentInitialization()
    {
        // Heading list
        string[] achHeading = new string[] {"Starter", "Not Bad!", "Gold Lover",
                                            "Buy Some Stocks", "Next Elon Musk", "DotGears",
                                            "Leather Shoes and Microphone", "Chicken Lover",
                                            "Sore Throat", "Really Sore Throat", "On The Journey",
                                            "Accelerator", "Be Careful", "Fly Me To The Moon", 
                                            "Space Bar Abuse", "This Isn't Real Cash", "How?",
                                            "Nausea", "Ping: 999", "Hand.exe Has Stopped Working",
                                            "Washing Machine"};
        // Description list
        string[] achDescription = new string[] {"Earn 5 Coins", "Earn 50 Coins", "Earn 200 Coins",
                                                "Earn 500 Coins", "Earn 1000 Coins", "Buy Classics", 
                                                "Buy Rick", "Buy Kun Kun", "Buy Senpai", "Buy Senpai UP",
                                                "Achieved Highest Score 10", "Achieved Highest Score 30",
                                                "Achieved Highest Score 60", "Achieved Highest Score 100",
                                                "Achieved Highest Score 150", "Earn 2000 Coins", 
                                                "Achieved Highest Score 300", "Die when the gravity is changing",
                                                "Die when the speed is increasing", "Die without passing through any pipes",
                                                "Use WILD MODE"};
        // Add string list into List variable
        achievementHeading = new List<string>(achHeading);
        achievementDescription = new List<string>(achDescription);
    }

    private void itemInitialization()
    {
        // For each i, the item root and its Frames and Image children are stored at index i of
        // three lists that itemIsDoneCheck reads later. The Heading and Content texts are set once
        // and not stored. Each path must exist in the scene, or Find returns null and the call
        // after it fails.
        for (int i = 0; i < achievementsAmount; i++)
        {
            // Find by path
            achievementsList.Add(GameObject.Find(string.Format("Achievements Content/Item ({0})", i)));
            achievementFrame.Add(GameObject.Find(string.Format("Achievements Content/Item ({0})/Frames", i)));
            achievementImage.Add(GameObject.Find(string.Format("Achievements Content/Item ({0})/Image", i)));
            GameObject.Find(string.Format("Achievements Content/Item ({0})/Heading", i)).GetComponent<Text>().text = achievementHeading[i];
            GameObject.Find(string.Format("Achievements Content/Item ({0})/Content", i)).GetComponent<Text>().text = achievementDescription[i];
            // Check the completion status of the item and display the correct corresponding image.
            int k = PlayerPrefs.GetInt("_achievementIsDone" + i);
            // A missing key reads as 0, so items never earned fall into this branch. Values other
            // than 0 or 1 leave the item untouched.
            if (k == 0)
            {
                // Indices 15 and above (2000 coins, score 300 and the four event achievements)
                // stay hidden until earned, while indices 0–14 show dimmed.
                if (i >= 15)
                    achievementsList[i].SetActive(false);
                else
                    achievementsList[i].SetActive(true);
                // Alpha 0.5 dims the frame and image of an unfinished item; the done branch
                // restores alpha 1.
                achievementFrame[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                achievementImage[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            else if (k == 1)
            {
                achievementsList[i].SetActive(true);
                achievementFrame[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                achievementImage[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Reapplies the same per-item rule as itemInitialization to the stored objects without
    /// touching the texts. It depends on itemInitialization having filled all three lists up to
    /// achievementsAmount.
    /// </summary>
    private void itemIsDoneCheck()
    {
        for (int i = 0; i < achievementsAmount; i++)
        {
            // Check the completion status of the item and display the correct corresponding result.
            int k = PlayerPrefs.GetInt("_achievementIsDone" + i);
            if (k == 0)
            {
                if (i >= 15)
                    achievementsList[i].SetActive(false);
                else
                    achievementsList[i].SetActive(true);
                achievementFrame[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                achievementImage[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            else if (k == 1)
            {
                achievementsList[i].SetActive(true);
                achievementFrame[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                achievementImage[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Reads only PlayerPrefs keys written elsewhere. Coin goals use the lifetime
    /// "totalEarnedCoinAmount" rather than the "coinAmount" balance that CoinScript writes.
    /// </summary>
    private void achievementChecking()
    {
        // Find player earned coin amount from PlayerPrefs
        int totalEarnedCoinAmount = PlayerPrefs.GetInt("totalEarnedCoinAmount");

        // Coin related
        // Earn 5 Coins
        if (totalEarnedCoinAmount >= 5)
        {
            PlayerPrefs.SetInt("_achievementIsDone0", 1);
            callChecking = true;
        }
        // Earn 50 Coins
        if (totalEarnedCoinAmount >= 50)
        {
            PlayerPrefs.SetInt("_achievementIsDone1", 1);
            callChecking = true;
        }
        // Earn 200 Coins
        if (totalEarnedCoinAmount >= 200)
        {
            PlayerPrefs.SetInt("_achievementIsDone2", 1);
            callChecking = true;
        }
        // Earn 500 Coins
        if (totalEarnedCoinAmount >= 500)
        {
            PlayerPrefs.SetInt("_achievementIsDone3", 1);
            callChecking = true;
        }
        // Earn 1000 Coins
        if (totalEarnedCoinAmount >= 1000)
        {
            PlayerPrefs.SetInt("_achievementIsDone4", 1);
            callChecking = true;
        }
        // Earn 2000 Coins
        if (totalEarnedCoinAmount >= 2000)
        {
            // The 2000-coin goal is item 15, not 5, because it sits after the purchase and score
            // items in list order. For example, a total of 600 sets items 0–3 only.
            PlayerPrefs.SetInt("_achievementIsDone15", 1);
            callChecking = true;
        }

        // Shop Manager related
        // Buy Classics
        if (PlayerPrefs.GetInt("_itemIsPurchased0") == 1)
        {
            // Shop item j maps to achievement j + 5, so purchase flags 0–4 fill items 5–9.
            PlayerPrefs.SetInt("_achievementIsDone5", 1);
            callChecking = true;
        }
        // Buy Rick
        if (PlayerPrefs.GetInt("_itemIsPurchased1") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone6", 1);
            callChecking = true;
        }
        // Buy Kun Kun
        if (PlayerPrefs.GetInt("_itemIsPurchased2") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone7", 1);
            callChecking = true;
        }
        // Buy Senpai
        if (PlayerPrefs.GetInt("_itemIsPurchased3") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone8", 1);
            callChecking = true;
        }
        // Buy Senpai UP!
        if (PlayerPrefs.GetInt("_itemIsPurchased4") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone9", 1);
            callChecking = true;
        }

        // Highest Score related
        // Achieved Highest Score 10
        if (PlayerPrefs.GetInt("HighestScore") >= 10)
        {
            // Score goals fill items 10–14 and 16. A highest score of 120 sets items 10, 11, 12
            // and 13.
            PlayerPrefs.SetInt("_achievementIsDone10", 1);
            callChecking = true;
        }
        // Achieved Highest Score 30
        if (PlayerPrefs.GetInt("HighestScore") >= 30)
        {
            PlayerPrefs.SetInt("_achievementIsDone11", 1);
            callChecking = true;
        }
        // Achieved Highest Score 60
        if (PlayerPrefs.GetInt("HighestScore") >= 60)
        {
            PlayerPrefs.SetInt("_achievementIsDone12", 1);
            callChecking = true;
        }
        // Achieved Highest Score 100
        if (PlayerPrefs.GetInt("HighestScore") >= 100)
        {
            PlayerPrefs.SetInt("_achievementIsDone13", 1);
            callChecking = true;
        }
        // Achieved Highest Score 150
        if (PlayerPrefs.GetInt("HighestScore") >= 150)
        {
            PlayerPrefs.SetInt("_achievementIsDone14", 1);
            callChecking = true;
        }
        // Achieved Highest Score 300
        if (PlayerPrefs.GetInt("HighestScore") >= 300)
        {
            PlayerPrefs.SetInt("_achievementIsDone16", 1);
            callChecking = true;
        }

        // Extra
        // Die when the gravity is changing
        if (PlayerPrefs.GetInt("achievement17Done") == 1)
        {
            // Items 17–20 copy the separate "achievementNNDone" flags one for one.
            PlayerPrefs.SetInt("_achievementIsDone17", 1);
            callChecking = true;
        }
        // Die when the speed is increasing
        if (PlayerPrefs.GetInt("achievement18Done") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone18", 1);
            callChecking = true;
        }
        // Die without passing through any pipes
        if (PlayerPrefs.GetInt("achievement19Done") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone19", 1);
            callChecking = true;
        }
        // Use WILD MODE
        if (PlayerPrefs.GetInt("achievement20Done") == 1)
        {
            PlayerPrefs.SetInt("_achievementIsDone20", 1);
            callChecking = true;
        }
    }
}
