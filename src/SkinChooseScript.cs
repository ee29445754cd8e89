using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script control the visibility of the skin choose frame if the player purchased the skins
/// </summary>
public class SkinChooseScript : MonoBehaviour
{
    public ShopManagerScript shopManager;
    public List<GameObject> skinChooseFrame = new List<GameObject>();

    public void purchaseDetection()
    {
        // Assumes skinChooseFrame has at least as many entries as items_isPurchased.
        for (int i = 0; i < shopManager.items_isPurchased.Count; i++)
        {
            shopManager.items_isPurchased[i] = PlayerPrefs.GetInt("_itemIsPurchased" + i.ToString());
            PlayerPrefs.SetInt("_itemIsPurchased" + i.ToString(), shopManager.items_isPurchased[i]);
            if (shopManager.items_isPurchased[i] == 1)
            {
                skinChooseFrame[i].SetActive(true);
            }
            else
            {
                skinChooseFrame[i].SetActive(false);
            }
        }
    }
}
