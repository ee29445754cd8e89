using UnityEngine;
using UnityEngine.UI;

public class PurchaseScript : MonoBehaviour
{

    public ShopManagerScript shopManager;
    public GameObject priceText;
    public GameObject purchasedText;
    public string parentName;
    public GameObject parentObj;
    public int itemID;

    // Start is called before the first frame update
    void Start()
    {
        shopManager = GameObject.FindGameObjectWithTag("Shop").GetComponent<ShopManagerScript>();

        //Find this button's parent object's name and ID (last word of the name)
        parentName = transform.parent.name;
        // Only the last character is used, so IDs are limited to 0-9 and a non-digit name gives a
        // wrong index.
        itemID = parentName[parentName.Length - 1] - '0';

        //Find this button's parent object
        parentObj = GameObject.Find(parentName);

        //Find the child object in its parent object
        priceText = parentObj.transform.Find("Purchase Button/Price Text").gameObject;
        purchasedText = parentObj.transform.Find("Purchase Button/Purchased Text").gameObject;

        buttonInitialization();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Initialization
    public void buttonInitialization()
    {
        // Unbought items read as 0; writing the value back creates the key if it was missing.
        shopManager.items_isPurchased[itemID] = PlayerPrefs.GetInt("_itemIsPurchased" + itemID.ToString());
        PlayerPrefs.SetInt("_itemIsPurchased" + itemID.ToString(), shopManager.items_isPurchased[itemID]);

        // Values other than 0 and 1 leave both texts as they were.
        if (PlayerPrefs.GetInt("_itemIsPurchased" + itemID.ToString()) == 1)
        {
            priceText.SetActive(false);
            purchasedText.SetActive(true);
        }

        if (PlayerPrefs.GetInt("_itemIsPurchased" + itemID.ToString()) == 0)
        {
            priceText.SetActive(true);
            purchasedText.SetActive(false);
        }
    }

    //Purchase method
    public void Purchase()
    {
        // The visible price text doubles as the "not yet bought" flag, so a bought item cannot be
        // charged twice.
        if (priceText.activeInHierarchy)
        {
            int playerCoin = PlayerPrefs.GetInt("coinAmount");
            int requiredPrice = shopManager.items_price[itemID];

            if (playerCoin >= requiredPrice) //If player's coin amount is enough
            {
                // Reads and writes the saved coin total directly; gameEvent.coinAmount in a
                // running game is not updated here.
                PlayerPrefs.SetInt("coinAmount", playerCoin - requiredPrice); //Minus the used coins from the player's coin amount
                Debug.Log("Sucessfully purchased");

                priceText.SetActive(false);
                purchasedText.SetActive(true);
                shopManager.items_isPurchased[itemID] = 1;
                PlayerPrefs.SetInt("_itemIsPurchased" + itemID.ToString(), 1);
                PlayerPrefs.Save();
            }
            else
            {
                Debug.Log("Failed to purchase. Lack of money.");
            }
        }
    }

    private void debugShowList()
    {
        for (int i = 0; i < shopManager.items_isPurchased.Count; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("_itemIsPurchased" + i.ToString()));
        }

        Debug.Log("------------------");
    }
}
