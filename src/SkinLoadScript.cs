using UnityEngine;

/// <summary>
/// This script edit the settings' skin ID and loaded it on the bird's skin manager
/// </summary>
public class SkinLoadScript : MonoBehaviour
{
    public SettingsScript settings;

    // Start is called before the first frame update
    void Start()
    {
        //Find settings
        settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<SettingsScript>();
    }

    public void loadSkin()
    {
        //Find parent object's name and edit them into settings variabl
        string parentName = transform.parent.name;

        if (parentName == "Default Skin")
        {
            settings.skinID = 0;
        }
        else
        {
            // Skin names end in a digit one below the skin ID, since 0 is the default skin, e.g.
            // "Skin 2" gives ID 3.
            int parsedSkinID = parentName[parentName.Length - 1] - '0';
            settings.skinID = parsedSkinID + 1;
        }
    }
}
