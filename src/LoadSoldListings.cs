/*
 * Collects the player's sold market listings when this component is enabled and credits their
 * combined price as game coins. OnEnable skips guests and players with no stored login name. It
 * then starts loadSoldListings, which posts the username, splits the reply on ';' and sums each
 * entry's Price field through GetListingValue. Only a positive total starts removeSoldListings,
 * which asks the server to delete the sold entries before adding the total to
 * ResourcesManager.instance.gameCoins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadSoldListings : MonoBehaviour
{
    public string[] soldListings;

    private string ownerSoldListingsURL = "https://market.example/GOLDRUSH/ownerListingsData.php";
    private string removeSoldListingsURL = "https://market.example/GOLDRUSH/removeSoldListings.php";

    /// <summary>
    /// Runs on each enable, so every reopening of the object repeats the check.
    /// </summary>
    void OnEnable()
    {
        string username = "";

        if (PlayerPrefs.GetString("LoginUsername") != "")
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }
        
        if(username == "Guest" || username == "")
        {
            return;
        }

        StartCoroutine(loadSoldListings());
    }
    
    IEnumerator loadSoldListings()
    {
        string username = "";

        if (PlayerPrefs.GetString("LoginUsername") != "")
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }

        WWWForm form = new WWWForm();

        form.AddField("usernamePost", username);

        WWW listingsData = new WWW(ownerSoldListingsURL, form);
        yield return listingsData;

        string soldListingsData = listingsData.text;
        // Each entry ends in ';', so the split leaves an empty tail: "Price:20|...;Price:5|...;"
        // gives three parts, two of them listings.
        soldListings = soldListingsData.Split(';');

        if (soldListings.Length > 0)
        {
            int totalGCGained = 0;

            // Stops before that empty tail; with the example above the total is 20 + 5 = 25.
            for (int i = 0; i < soldListings.Length - 1; i++)
            {
                Debug.Log("AICI " + i + " e Price" + GetListingValue(soldListings[i], "Price:"));

                string price = GetListingValue(soldListings[i], "Price:");
                bool result = false;
                int priceI;

                result = int.TryParse(price, out priceI);

                // One unparsable price abandons the whole batch, so nothing is removed or
                // credited.
                if (result == false)
                {
                    Debug.Log("Wrong sold listings data!");
                    yield break;
                }

                totalGCGained += int.Parse(price);
            }

            Debug.Log(totalGCGained);

            if (soldListings.Length > 1 && totalGCGained > 0)
            {
                StartCoroutine(removeSoldListings(totalGCGained));
            }
        }
    }
    
    /// <summary>
    /// The sales are credited only once the server has removed them, so they are paid once.
    /// </summary>
    IEnumerator removeSoldListings(int totalGCGained)
    {
        string username = "";

        if (PlayerPrefs.GetString("LoginUsername") != "") 
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }
        else
        {
            yield break;
        }

        WWWForm form = new WWWForm();
        form.AddField("usernamePost", username);

        WWW www = new WWW(removeSoldListingsURL, form);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("RemoveSoldListingsError: " + www.error);
            yield break;
        }

        ResourcesManager.instance.gameCoins += totalGCGained;

        Debug.Log("Sold Listings Deleted!");
        Debug.Log("RemoveSoldListingsResp: " + www.text);
    }

    /// <summary>
    /// Returns the text after the key up to the next '|' or the end of the entry, e.g.
    /// "ID:7|Price:20|Amount:10" with "Price:" gives "20".
    /// </summary>
    string GetListingValue(string data, string index)
    {
        string value = data.Substring(data.IndexOf(index) + index.Length);

        if (value.Contains("|"))
        {
            value = value.Remove(value.IndexOf("|"));
        }

        return value;
    }
}
