using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game Shop management and items data storage (Don't Destroy On Load)
/// </summary>
public class ShopManagerScript : MonoBehaviour
{
    //NOTE: When there are new items, remember edit its corresponding child from the Shop Manager Script component
    //######### BELOW PARAMETERS WILL BE USED TO PUT IN THE LISTS #########
    public int itemUsingID; //Try to compare the skin's ID to see if it's bought, The ID is 0-index
    //Item details
    public List<int> items_ID = new List<int>();
    /// <summary>
    /// These lists are indexed by item ID, so they must stay the same length and order as the shop
    /// buttons.
    /// </summary>
    public List<int> items_price = new List<int>();
    public List<int> items_isPurchased = new List<int>();
    public List<Sprite> skins = new List<Sprite>();
}
