using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//################################################################################
//This script is placed on a gameObject called "SETTING" and placed in all scene
//
//Settings: Override bird movement to all directions option
//Options:
//isGoneWild: local, changeable variable for the bird's rigidbody's y axis constraints. Control all direction movement
//################################################################################

/// <summary>
/// Settings data storage (Don't Destroy On Load)
/// Declaration of local editor variable for the game's settings
/// </summary>
public class SettingsScript : MonoBehaviour
{
    public SettingsMenuScript settingsMenuScript;

    [Header("Game Data")]
    public int highestScore; //Highest score

    [Header("Bird Movement")]
    public int isGoneWild = 0; //Control the bird's rigidbody y axis constraints (0.false 1.true)

    [Header("Skin ID")]
    public int skinID; //Check the skin used by the current player

    private void Awake()
    {
        // The object survives scene loads, so a scene's own copy is destroyed at once when one is
        // already kept: no lookup by tag finds it, and the kept skin and settings stay.
        if (GameObject.FindGameObjectsWithTag("Settings").Length > 1)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        highestScore = PlayerPrefs.GetInt("HighestScore");
        PlayerPrefs.Save();
    }

    public void resetAllData()
    {
        settingsMenuScript.resetSettingsInGame();
        // Destroyed after reset so the reloaded scene supplies a fresh copy holding default
        // values.
        Destroy(this.gameObject); //this gameObject can only be destroyed when it's in the menu scene
    }
}
