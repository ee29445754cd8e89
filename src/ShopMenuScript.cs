using UnityEngine;
using UnityEngine.UI;

public class ShopMenuScript : MonoBehaviour
{
    public Text coinAmountText_ShopScreen;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Read from prefs every frame, so purchases and resets show at once.
        coinAmountText_ShopScreen.text = PlayerPrefs.GetInt("coinAmount").ToString(); //READ the player's coin amount
    }

    [ContextMenu("Debug: Be Rich")]
    public void beRich()
    {
        // Not saved explicitly; it persists only if a later Save or normal quit occurs.
        PlayerPrefs.SetInt("coinAmount", 9999);
    }
}
