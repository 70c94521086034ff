/*
 * Shows one market listing and lets the player buy it. The panel's position among its siblings
 * picks its entry in DataLoader.minerals. loadListing parses that entry's Username, Amount and
 * Price fields into the label and the cost. A click runs buyResource, which takes the coins
 * locally, posts the listing ID, adds the bought amount to the player's resources on success and
 * refunds the coins if the request errors. displayMessage flashes the result in red, asks
 * DataLoader to reload, then restores the panel's earlier label and button state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceBuyPanel : MonoBehaviour
{
    public int index;
    public int cost;

    public DataLoader dl;
    public Image resourceImage;
    public Text listingText;
    public Button buyBtn;
    public GameObject marketGCParticles;

    private string buyListingUrl = "https://market.example/GOLDRUSH/buyListing.php";

    // Use this for initialization
    void Start()
    {
        // Sibling order decides which listing each panel shows; the first panel reads minerals[0].
        index = gameObject.transform.GetSiblingIndex();
        
        buyBtn.onClick.AddListener(delegate {
            StartCoroutine(buyResource());
        });
    }

    public void loadListing()
    {
        dl = DataLoader.instance;

        listingText.color = Color.white;
        buyBtn.interactable = true;

        // The last element of minerals is treated as a trailing empty part, so an index at or past
        // Length - 1 has no listing.
        if (index >= dl.minerals.Length - 1)
        {
            listingText.text = "Listing not available!";
            listingText.color = Color.white;
            buyBtn.interactable = false;

            return;
        }

        string username = dl.GetDataValue(dl.minerals[index], "Username:");
        if (username == string.Empty || username == null)
        {
            listingText.text = "Listing not available!";
            listingText.color = Color.white;
            buyBtn.interactable = false;

            return;
        }
        string amount = dl.GetDataValue(dl.minerals[index], "Amount:");
        string price = dl.GetDataValue(dl.minerals[index], "Price:");

        listingText.text = "x " + amount + " by " + username + " for " + price;

        // An empty price leaves cost at the value from the previous load.
        if (price == string.Empty)
        {
            Debug.LogWarning("Something is wrong!");
        }
        else
            cost = int.Parse(price);
    }

    public void resetPanel()
    {
        listingText.text = "Listing not available!";
        listingText.color = Color.white;
        buyBtn.interactable = false;
    }

    #region BuyButtonFunctions
    public IEnumerator buyResource()
    {
        string username = "";
        if (PlayerPrefs.GetString("LoginUsername") != "")
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }

        // Reads dl, which loadListing assigns, so a listing must have been loaded before the
        // button is pressed.
        if (index >= dl.minerals.Length - 1 || dl.minerals.Length == 0)
        {
            yield break;
        }

        string id = dl.GetDataValue(dl.minerals[index], "ID:");

        if(id == string.Empty)
        {
            Debug.Log("ID is empty");
        }

        // E.g. 30 coins and a cost of 20 leave 10, so the purchase goes ahead; the coins are
        // deducted before the request and given back only on a request error.
        if (ResourcesManager.instance.gameCoins - cost >= 0)
        {
            buyBtn.interactable = false;

            ResourcesManager.instance.gameCoins -= cost;
            SoundManager.Play("PickupGold");

            WWWForm form = new WWWForm();
            form.AddField("usernamePost", username);
            form.AddField("idPost", id);

            WWW www = new WWW(buyListingUrl, form);
            yield return www;
            Debug.Log(www.text);

            if (www.error != null)
            {
                ResourcesManager.instance.gameCoins += cost;
                StartCoroutine(displayMessage("Failed!"));
                yield break;
            }

            string resource = dl.GetDataValue(dl.minerals[index], "Resource:");
            string amount = dl.GetDataValue(dl.minerals[index], "Amount:");

            // The Resource and Amount fields are read from the same minerals entry whose ID was
            // posted.
            ResourcesManager.instance.Resources[resource] += int.Parse(amount);

            listingText.text = "Listing not available!";
            listingText.color = Color.white;
            buyBtn.interactable = false;

            StartCoroutine(displayMessage("Done!"));

        }
        else
        {
            StartCoroutine(displayMessage("not enough!"));
        }
    }

    public IEnumerator displayMessage(string message)
    {
        // Saves the state in effect when called; after a purchase that is the disabled 'Listing
        // not available!' label, so it is what returns.
        bool previousInteractable = buyBtn.interactable;
        buyBtn.interactable = false;

        Color previousColor = listingText.color;
        string previousText = listingText.text;

        listingText.color = Color.red;
        listingText.text = message;

        yield return new WaitForSeconds(1);
        // Called before the restore, so the saved text and button state are applied after the
        // reload request.
        dl.reloadListings();

        listingText.color = previousColor;
        listingText.text = previousText;
        buyBtn.interactable = previousInteractable;
    }
    #endregion
}
