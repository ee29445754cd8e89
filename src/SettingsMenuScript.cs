/*
 * Binds the settings-screen toggle to the kept SettingsScript's isGoneWild value and its saved
 * preference, and wipes all saved progress on request. Awake loads the saved value before Start
 * sets the toggle from it. The change listener is attached only afterward, in the first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsMenuScript : MonoBehaviour
{
    public Toggle isGoneWildToggle;

    public SettingsScript settings;
    public ShopManagerScript shopManager;

    private bool isGoneWildListenerAdded;

    private void Awake()
    {
        settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<SettingsScript>();
        settings.isGoneWild = PlayerPrefs.GetInt("isGoneWild");
    }

    void Start()
    {
        // The listener is not attached yet, so setting isOn here shows the saved state without
        // writing it back.
        isGoneWildToggleReader();
        coinAmountInitialization();
    }

    // Update is called once per frame
    void Update()
    {
        isGoneWildToggleDetector();
    }

    //Read the isGoneWild's current value, turn the toggle either on or off
    private void isGoneWildToggleReader()
    {
        if (settings.isGoneWild == 1)
        {
            isGoneWildToggle.isOn = true;
        }
        else if (settings.isGoneWild == 0)
        {
            isGoneWildToggle.isOn = false;
        }
    }

    //Detection mechanism, save the toggle state
    private void isGoneWildToggleDetector()
    {
        // Update runs every frame, so this flag stops the listener from being added again; each
        // extra copy would run on every toggle change.
        if (isGoneWildListenerAdded)
        {
            return;
        }
        isGoneWildListenerAdded = true;

        isGoneWildToggle.onValueChanged.AddListener(delegate
        {
            if (isGoneWildToggle.isOn)
            {
                settings.isGoneWild = 1;
                PlayerPrefs.SetInt("isGoneWild", 1);
            }
            else if (isGoneWildToggle.isOn == false)
            {
                settings.isGoneWild = 0;
                PlayerPrefs.SetInt("isGoneWild", 0);
            }
            // Saving at once keeps the choice even if the game closes before any other save.
            PlayerPrefs.Save();
        });
    }

    private void coinAmountInitialization()
    {
        PlayerPrefs.GetInt("coinAmount");
    }

    public void resetSettingsInGame()
    {
        resetSettings();
        Debug.Log("All settings and data has been reset in game.");
        // Reloading the scene makes its objects read the cleared preferences again in their Awake
        // and Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    [ContextMenu("Reset Settings Manually")]
    public void resetSettingsManual()
    {
        resetSettings();
        Debug.Log("All settings and data has been reset manually.");
    }

    private void resetSettings()
    {
        //RESET
        //RESET: SETTINGS
        PlayerPrefs.SetInt("isGoneWild", 0); //Set isGoneWild off

        //RESET: DATA 
        PlayerPrefs.SetInt("HighestScore", 0);
        PlayerPrefs.SetInt("coinAmount", 0);
        // Clears five purchase flags, _itemIsPurchased0 to _itemIsPurchased4, which match the item
        // IDs parsed from the shop buttons' names.
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("_itemIsPurchased" + i.ToString(), 0);
        }
        // Clears twenty-one achievement flags, _achievementIsDone0 to _achievementIsDone20.
        for (int i = 0; i < 21; i++)
        {
            PlayerPrefs.SetInt("_achievementIsDone" + i.ToString(), 0);
        }

        //RESET: TOTAL COIN 
        PlayerPrefs.SetInt("totalEarnedCoinAmount", 0);

        /*----- HIDDEN ACHIEVEMENTS -----*/
        PlayerPrefs.SetInt("achievement17Done", 0);
        PlayerPrefs.SetInt("achievement18Done", 0);
        PlayerPrefs.SetInt("achievement19Done", 0);
        PlayerPrefs.SetInt("achievement20Done", 0);
        // LogicScript grants achievement 17 when the final score equals this stored value, so
        // after a reset it matches only a run that ends at 9999.
        PlayerPrefs.SetInt("gravityChangeActivateScore", 9999);

        PlayerPrefs.Save();
    }
}
