/*
 * Holds the market's shared state: the static instance, the resource currently traded and the
 * panels that show it. Awake hides the market for guests or players with no stored login name.
 * Choosing a resource resets and reloads the listings through DataLoader and swaps the image on
 * every buy and sell panel to that resource's sprite.
 */
using UnityEngine;

public class Market : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the sell panels read selectedResource through it.
    /// </summary>
    public static Market instance;
    public GameObject resourceSellPanels;
    public GameObject resourceBuyPanels;

    private string username;
    [HideInInspector]
    public string selectedResource = "Coal";

    private void Awake()
    {
        instance = this;
        selectedResource = "Coal";

        string username = "";

        if (PlayerPrefs.GetString("LoginUsername") != "")
        {
            username = PlayerPrefs.GetString("LoginUsername");
        }

        if (username == "Guest" || username == "")
        {
            gameObject.SetActive(false);
        }
    }

    private void Update()
    {

    }

    public void changeSelectedResource(int index)
    {
        // Indexes 0 to 8 map to resource names; any other index keeps the current selection but
        // still refreshes the listings and images.
        switch (index)
        {
            case 0: selectedResource = "Coal"; break;
            case 1: selectedResource = "Steel"; break;
            case 2: selectedResource = "Bronze"; break;
            case 3: selectedResource = "Copper"; break;
            case 4: selectedResource = "Titanium"; break;
            case 5: selectedResource = "Platinum"; break;
            case 6: selectedResource = "Silver"; break;
            case 7: selectedResource = "Gold"; break;
            case 8: selectedResource = "Diamond"; break;
        }

        resetListings();
        // The coroutine runs on this component, so it stops if the market object is disabled.
        StartCoroutine(DataLoader.instance.getListings());

        foreach(ResourceSellPanel rsp in resourceSellPanels.GetComponentsInChildren<ResourceSellPanel>())
        {
            rsp.resourceImage.sprite = ResourcesManager.instance.ResourcesSprites[selectedResource];
        }

        foreach(ResourceBuyPanel rbp in resourceBuyPanels.GetComponentsInChildren<ResourceBuyPanel>())
        {
            rbp.resourceImage.sprite = ResourcesManager.instance.ResourcesSprites[selectedResource];
        }
    }

    public void reloadListings()
    {
        DataLoader.instance.reloadListings();
    }

    public void resetListings()
    {
        DataLoader.instance.resetListings();
    }
}
