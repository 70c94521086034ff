/*
 * Lets the player list a fixed lot of the selected resource for sale at a typed price. Start picks
 * the lot size from the panel's sibling position and hooks the button to sellResource.
 * sellResource removes the lot from the player's stock, posts the listing and puts the lot back if
 * the request errors. displayMessage shows the outcome in red for three seconds and then
 * re-enables the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceSellPanel : MonoBehaviour
{
    public int index;
    public Image resourceImage;
    public int amount;
    public Text sellAmount;
    public InputField priceInputField;
    public Button sellBtn;

    private string CreateListingUrl = "https://market.example/GOLDRUSH/insertListing.php";

    // Use this for initialization
    void Start()
    {
        index = gameObject.transform.GetSiblingIndex();
        // Positions 0 to 3 give lots of 10, 50, 100 and 1000; any other position keeps the amount
        // set on the component.
        switch (index)
        {
            case 0: amount = 10; break;
            case 1: amount = 50; break;
            case 2: amount = 100; break;
            case 3: amount = 1000; break;

        }
        sellAmount.text = "x " + amount;

        sellBtn.onClick.AddListener(delegate {
            StartCoroutine(sellResource());
        });
    }

    #region SellButtonFunctions
    public IEnumerator sellResource()
    {
        string username = "";

        if (PlayerPrefs.GetString("LoginUsername") != "")
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }

        int price;
        // A non-numeric price stops here before any stock is touched.
        if (!int.TryParse(priceInputField.text, out price))
        {
            StartCoroutine(displayMessage("Invalid price!"));
            yield break;
        }

        // Captured before the request, so a refund goes back to the resource that was sold even if
        // the selection changes while waiting.
        string resource = Market.instance.selectedResource;
        if (ResourcesManager.instance.Resources[Market.instance.selectedResource] >= amount)
        {
            // Stock is taken before the server call; e.g. 120 Coal with a lot of 100 leaves 20.
            ResourcesManager.instance.Resources[Market.instance.selectedResource] -= amount;

            sellBtn.interactable = false;

            WWWForm form = new WWWForm();
            form.AddField("usernamePost", username);
            form.AddField("resourcePost", Market.instance.selectedResource);
            form.AddField("amountPost", amount);
            form.AddField("pricePost", price);

            WWW www = new WWW(CreateListingUrl, form);
            yield return www;
            Debug.Log(www.text);

            if (www.error != null)
            {
                ResourcesManager.instance.Resources[resource] += amount;
                StartCoroutine(displayMessage("Failed!"));
                yield break;
            }

            StartCoroutine(displayMessage("Done!"));
        }
        else
        {
            StartCoroutine(displayMessage("not enough!"));
        }
    }

    public IEnumerator displayMessage(string message)
    {
        sellBtn.interactable = false;

        Color previousColor = sellAmount.color;
            string previousText = sellAmount.text;

        sellAmount.color = Color.red;
        sellAmount.text = message;

        yield return new WaitForSeconds(3);

        sellAmount.color = previousColor;
        sellAmount.text = previousText;
        // Re-enabled whatever the outcome, so another lot can be listed right after.
        sellBtn.interactable = true;
    }
    #endregion
}
