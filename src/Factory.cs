/*
 * Runs the factory screen: upgrading the factory level with coins, choosing a trophy level, paying
 * resources to manufacture trophies and mirroring them in warehouse sell panels. The level sets
 * which trophy panels are unlocked, and the zero-based selectedTrophyIndex picks the trophy that
 * switchToTrophy and upgradeFactory display and manufactureTrophy builds. The three cost texts
 * line up with the three manufacture buttons, so a costType of 0, 1 or 2 names both the text shown
 * and the recipe charged. Made trophies go into the static trophies list, whose positions match
 * the warehouse panels' child indices. Short timed coroutines flash feedback on the button and
 * texts, then restore them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Factory : MonoBehaviour
{
    public static Factory instance;

    /// <summary>
    /// Static, so it is shared by every Factory and outlives any single instance. Its order decides
    /// which warehouse panel shows each trophy.
    /// </summary>
    public static List<Trophy> trophies = new List<Trophy>();

    public GameObject WarehouseScene;
    public GameObject FactoryScene;

    /// <summary>
    /// Zero-based: index 0 is the level 1 trophy, which is why the manufacture switches add one.
    /// </summary>
    public int selectedTrophyIndex;
    /// <summary>
    /// Factory level from 1 to 9. Upgrades stop at 9, and trophy panels up to this level are
    /// unlocked.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Upper bound on trophies.Count, checked before any resources are spent.
    /// </summary>
    public int trophyCapacity = 9;
    /// <summary>
    /// Diamonds charged for the level 9 trophy.
    /// </summary>
    public int iDiamond = 100;

    /// <summary>
    /// Reused in a cycle: levels 1, 4 and 7 get trophyLevel1; levels 2, 5 and 8 get trophyLevel2;
    /// levels 3 and 6 get trophyLevel3; level 9 gets trophyLevel30.
    /// </summary>
    public Sprite trophyLevel1;
    public Sprite trophyLevel2;
    public Sprite trophyLevel3;
    public Sprite trophyLevel30;
    public Image trophyImage;

    /// <summary>
    /// Upgrade button and its label. The upgrade feedback coroutines rewrite the label and disable
    /// the button while they run.
    /// </summary>
    public Button btn;
    public Text buttonText;
    public Button manufactureButton0;
    public Button manufactureButton1;
    public Button manufactureButton2;
    public Text levelText;
    public Text costText0;
    public Text costText1;
    public Text costText2;

    /// <summary>
    /// Parents whose children are the sell panels and the select panels. Both are addressed by
    /// child index, so child order must follow trophy order.
    /// </summary>
    public GameObject warehouseTrophyPanels;
    public GameObject factoryTrophyPanels;

    public ParticleSystem factoryParticles;

    void Start()
    {
        instance = this;
        selectedTrophyIndex = 0;
        levelText.text = "Level: " + level;

        // Shows the level 1 recipes, the same as switchToTrophy(0), because selectedTrophyIndex
        // starts at 0.
        costText0.gameObject.SetActive(true);
        costText0.text = "50 Coal";
        costText1.gameObject.SetActive(false);
        costText2.gameObject.SetActive(true);
        costText2.text = "100 Coal";
    }

    void Update()
    {
        // Level 9 is the top, so the upgrade button is hidden once it is reached. The activeSelf
        // test stops SetActive from being called again on every later frame.
        if (level >= 9 && btn.gameObject.activeSelf)
        {
            btn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlocks every trophy select panel whose index is below the level; for example, level 3
    /// unlocks panels 0, 1 and 2. Panels above the level are not relocked.
    /// </summary>
    public void loadFactoryPanels()
    {
        TrophySelectPanel[] trophySelectPanels = factoryTrophyPanels.GetComponentsInChildren<TrophySelectPanel>();
        foreach (TrophySelectPanel tsp in trophySelectPanels)
        {
            if (tsp.index <= (level - 1)) tsp.unlockTrophy();
        }
    }

    public void switchToTrophy(int index)
    {
        // Takes the sprite from the chosen select panel, so that panel must exist as child index
        // of factoryTrophyPanels.
        TrophySelectPanel panel = factoryTrophyPanels.transform.GetChild(index).GetComponent<TrophySelectPanel>();
        trophyImage.sprite = panel.trophyImage.sprite;
        // Shows the selected trophy's level here, not the factory level.
        levelText.text = "Level: " + (index + 1);
        selectedTrophyIndex = index;

        // Each case sets the three cost texts to the recipes that manufactureTrophy accepts for
        // that trophy. A hidden text marks a costType with no recipe; for example, index 7 only
        // has costType 1, at 900 Gold. An index outside 0 to 8 leaves the texts as they were.
        switch(index)
        {
            case 0:
                costText0.gameObject.SetActive(true);
                costText0.text = "50 Coal";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "100 Coal";
                break;

            case 1:
                costText0.gameObject.SetActive(true);
                costText0.text = "100 Steel";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "100 Steel + 100 Coal";
                break;

            case 2:
                costText0.gameObject.SetActive(true);
                costText0.text = "150 Bronze";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "200 Bronze + 200 steel + 200coal";
                break;

            case 3:
                costText0.gameObject.SetActive(true);
                costText0.text = "200 Copper + 200 Steel";
                costText1.gameObject.SetActive(true);
                costText1.text = "250 Copper + 100 Steel + 2000 Coal";
                costText2.gameObject.SetActive(true);
                costText2.text = "500 Copper + 500 Bronze";
                break;

            case 4:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Titanium";
                costText1.gameObject.SetActive(true);
                costText1.text = "500 Titanium + 500 Bronze + 1000 Coal";
                costText2.gameObject.SetActive(true);
                costText2.text = "700 Titanium + 5000 Coal";
                break;

            case 5:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Platinum";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "300 Platinum + 300 Titanium";
                break;

            case 6:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Silver";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "450 Silver + 200 Platinum + 300 Titanium";
                break;

            case 7:
                costText0.gameObject.SetActive(false);
                costText1.gameObject.SetActive(true);
                costText1.text = "900 Gold";
                costText2.gameObject.SetActive(false);
                break;

            case 8:
                costText0.gameObject.SetActive(false);
                costText1.gameObject.SetActive(true);
                costText1.text = "100 Diamond";
                costText2.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Raises the level by one when the town hall allows it and enough coins are held, then
    /// selects, unlocks and displays the trophy for the resulting level. Passing free skips the
    /// coin charge.
    /// </summary>
    public void upgradeFactory(bool free = false)
    {
        int goldCoinAmount = 0;
        // The town hall level caps the factory. At an equal or higher factory level, the player is
        // told to upgrade the town hall and nothing else changes.
        if (level >= TownHall.level)
        {
            StartCoroutine(displayUpgradeTownHall());
            return;
        }

        if (level >= 9)
        {
            return;
        }

        // The price depends on the level being left. Going from 3 to 4 costs 25 coins, so 30 coins
        // leave 5.
        switch (level)
        {
            case 1:
                goldCoinAmount = 10;
                break;

            case 2:
                goldCoinAmount = 15;
                break;

            case 3:
                goldCoinAmount = 25;
                break;

            case 4:
                goldCoinAmount = 50;
                break;

            case 5:
                goldCoinAmount = 100;
                break;

            case 6:
                goldCoinAmount = 150;
                break;

            case 7:
                goldCoinAmount = 250;
                break;

            case 8:
                goldCoinAmount = 400;
                break;

            case 9:
                goldCoinAmount = 1000;
                break;
        }

        // A free upgrade still passes through the same balance check, which 0 always passes when
        // gameCoins is not negative.
        if (free) goldCoinAmount = 0;
        if (ResourcesManager.instance.gameCoins - goldCoinAmount >= 0)
        {
            ResourcesManager.instance.gameCoins -= goldCoinAmount;
            level = level + 1;
            levelText.text = "Level: " + level;
        }
        else
        {
            // Shows the shortfall: with 4 coins and a price of 10, the message asks for 6 more.
            // The level stays the same, so the steps below reselect the current trophy.
            StartCoroutine(displayRequiredGold(Mathf.Abs((int)ResourcesManager.instance.gameCoins - goldCoinAmount)));
        }

        // Runs whether or not the upgrade was paid, so the selection always jumps to the trophy of
        // the current factory level.
        selectedTrophyIndex = level - 1;

        // Unlocking an already unlocked panel is how a failed upgrade ends, since the index is the
        // current level's.
        TrophySelectPanel panel = factoryTrophyPanels.transform.GetChild(selectedTrophyIndex).GetComponent<TrophySelectPanel>();
        panel.unlockTrophy();
        levelText.text = "Level: " + level;
        trophyImage.sprite = panel.trophyImage.sprite;

        // Same cost texts as switchToTrophy, keyed by level instead of index, so case 2 here
        // matches index 1 there. Level 1 has no case because upgrading never results in it.
        switch (level)
        {
            case 2:
                costText0.gameObject.SetActive(true);
                costText0.text = "100 Steel";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "100 Steel + 100 Coal";
                break;

            case 3:
                costText0.gameObject.SetActive(true);
                costText0.text = "150 Bronze";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "200 Bronze + 200 steel + 200coal";
                break;

            case 4:
                costText0.gameObject.SetActive(true);
                costText0.text = "200 Copper + 200 Steel";
                costText1.gameObject.SetActive(true);
                costText1.text = "250 Copper + 100 Steel + 2000 Coal";
                costText2.gameObject.SetActive(true);
                costText2.text = "500 Copper + 500 Bronze";
                break;

            case 5:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Titanium";
                costText1.gameObject.SetActive(true);
                costText1.text = "500 Titanium + 500 Bronze + 1000 Coal";
                costText2.gameObject.SetActive(true);
                costText2.text = "700 Titanium + 5000 Coal";
                break;

            case 6:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Platinum";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "300 Platinum + 300 Titanium";
                break;

            case 7:
                costText0.gameObject.SetActive(true);
                costText0.text = "500 Silver";
                costText1.gameObject.SetActive(false);
                costText2.gameObject.SetActive(true);
                costText2.text = "450 Silver + 200 Platinum + 300 Titanium";
                break;

            case 8:
                costText0.gameObject.SetActive(false);
                costText1.gameObject.SetActive(true);
                costText1.text = "900 Gold";
                costText2.gameObject.SetActive(false);
                break;

            case 9:
                costText0.gameObject.SetActive(false);
                costText1.gameObject.SetActive(true);
                costText1.text = "100 Diamond";
                costText2.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Builds the selected trophy with recipe costType, deducting resources only when every amount
    /// in that recipe is held. On success the trophy is stored and shown in the warehouse;
    /// otherwise a not-enough message flashes on that cost text.
    /// </summary>
    public void manufactureTrophy(int costType)
    {
        bool proceed = false;
        float profit = 0f;

        // Checked first, so a full warehouse spends nothing and shows no message on the buttons.
        if (trophies.Count >= trophyCapacity)
        {
            Debug.Log("Not enough space");
            return;
        }

        // Each level has its own recipes. A costType with no branch for that level, such as 1 at
        // level 1, leaves proceed false and ends in the not-enough message.
        switch (selectedTrophyIndex + 1)
        {
            case 1:
                if (costType == 0)
                {
                    // Resources are keyed by mineral name. The profit set with each recipe becomes
                    // the trophy's sellPrice.
                    if (ResourcesManager.instance.Resources["Coal"] >= 50)
                    {
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 50;
                        proceed = true;
                        profit = 0.6f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Coal"] >= 100)
                    {
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 100;
                        proceed = true;
                        profit = 1.25f;
                    }
                }
                break;

            case 2:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Steel"] >= 100)
                    {
                        ResourcesManager.instance.Resources["Steel"] = ResourcesManager.instance.Resources["Steel"] - 100;
                        proceed = true;
                        profit = 2.5f;
                    }

                }
                else if (costType == 2)
                {
                    // Every amount is checked before any is subtracted, so a failed multi-resource
                    // recipe takes nothing.
                    if (ResourcesManager.instance.Resources["Steel"] >= 100 && ResourcesManager.instance.Resources["Coal"] >= 100)
                    {
                        ResourcesManager.instance.Resources["Steel"] = ResourcesManager.instance.Resources["Steel"] - 100;
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 100;
                        proceed = true;
                        profit = 4f;
                    }
                }
                break;

            case 3:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Bronze"] >= 150)
                    {
                        ResourcesManager.instance.Resources["Bronze"] = ResourcesManager.instance.Resources["Bronze"] - 150;
                        proceed = true;
                        profit = 10f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Bronze"] >= 200 && ResourcesManager.instance.Resources["Steel"] >= 200 && ResourcesManager.instance.Resources["Coal"] >= 200)
                    {
                        ResourcesManager.instance.Resources["Bronze"] = ResourcesManager.instance.Resources["Bronze"] - 200;
                        ResourcesManager.instance.Resources["Steel"] = ResourcesManager.instance.Resources["Steel"] - 200;
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 200;
                        proceed = true;
                        profit = 20f;
                    }
                }
                break;

            case 4:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Copper"] >= 200 && ResourcesManager.instance.Resources["Steel"] >= 200)
                    {
                        ResourcesManager.instance.Resources["Copper"] = ResourcesManager.instance.Resources["Copper"] - 200;
                        ResourcesManager.instance.Resources["Steel"] = ResourcesManager.instance.Resources["Steel"] - 200;
                        proceed = true;
                        profit = 40f;
                    }
                }
                else if (costType == 1)
                {
                    if (ResourcesManager.instance.Resources["Copper"] >= 250 && ResourcesManager.instance.Resources["Steel"] >= 100 && ResourcesManager.instance.Resources["Coal"] >= 2000)
                    {
                        ResourcesManager.instance.Resources["Copper"] = ResourcesManager.instance.Resources["Copper"] - 250;
                        ResourcesManager.instance.Resources["Steel"] = ResourcesManager.instance.Resources["Steel"] - 100;
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 2000;
                        proceed = true;
                        profit = 50f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Copper"] >= 500 && ResourcesManager.instance.Resources["Bronze"] >= 500)
                    {
                        ResourcesManager.instance.Resources["Copper"] = ResourcesManager.instance.Resources["Copper"] - 500;
                        ResourcesManager.instance.Resources["Bronze"] = ResourcesManager.instance.Resources["Bronze"] - 500;
                        proceed = true;
                        profit = 100f;
                    }
                }
                break;

            case 5:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Titanium"] >= 500)
                    {
                        ResourcesManager.instance.Resources["Titanium"] = ResourcesManager.instance.Resources["Titanium"] - 500;
                        proceed = true;
                        profit = 150f;
                    }
                }
                else if (costType == 1)
                {
                    if (ResourcesManager.instance.Resources["Titanium"] >= 500 && ResourcesManager.instance.Resources["Bronze"] >= 500 && ResourcesManager.instance.Resources["Coal"] >= 1000)
                    {
                        ResourcesManager.instance.Resources["Titanium"] = ResourcesManager.instance.Resources["Titanium"] - 500;
                        ResourcesManager.instance.Resources["Bronze"] = ResourcesManager.instance.Resources["Bronze"] - 500;
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 1000;
                        proceed = true;
                        profit = 180f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Titanium"] >= 700 && ResourcesManager.instance.Resources["Coal"] >= 5000)
                    {
                        ResourcesManager.instance.Resources["Titanium"] = ResourcesManager.instance.Resources["Titanium"] - 700;
                        ResourcesManager.instance.Resources["Coal"] = ResourcesManager.instance.Resources["Coal"] - 5000;
                        proceed = true;
                        profit = 200f;
                    }
                }
                break;

            case 6:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Platinum"] >= 500)
                    {
                        ResourcesManager.instance.Resources["Platinum"] = ResourcesManager.instance.Resources["Platinum"] - 500;
                        proceed = true;
                        profit = 300f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Platinum"] >= 300 && ResourcesManager.instance.Resources["Titanium"] >= 300)
                    {
                        ResourcesManager.instance.Resources["Platinum"] = ResourcesManager.instance.Resources["Platinum"] - 300;
                        ResourcesManager.instance.Resources["Titanium"] = ResourcesManager.instance.Resources["Titanium"] - 300;
                        proceed = true;
                        profit = 250f;
                    }
                }
                break;

            case 7:
                if (costType == 0)
                {
                    if (ResourcesManager.instance.Resources["Silver"] >= 500)
                    {
                        ResourcesManager.instance.Resources["Silver"] = ResourcesManager.instance.Resources["Silver"] - 500;
                        proceed = true;
                        profit = 450f;
                    }
                }
                else if (costType == 2)
                {
                    if (ResourcesManager.instance.Resources["Silver"] >= 450 && ResourcesManager.instance.Resources["Platinum"] >= 200 && ResourcesManager.instance.Resources["Titanium"] >= 300)
                    {
                        ResourcesManager.instance.Resources["Silver"] = ResourcesManager.instance.Resources["Silver"] - 450;
                        ResourcesManager.instance.Resources["Platinum"] = ResourcesManager.instance.Resources["Platinum"] - 200;
                        ResourcesManager.instance.Resources["Titanium"] = ResourcesManager.instance.Resources["Titanium"] - 300;
                        proceed = true;
                        profit = 620f;
                    }
                }
                break;

            // Levels 8 and 9 accept only costType 1, the middle text that switchToTrophy shows for
            // them.
            case 8:
                if (costType == 1)
                {
                    if (ResourcesManager.instance.Resources["Gold"] >= 900)
                    {
                        ResourcesManager.instance.Resources["Gold"] = ResourcesManager.instance.Resources["Gold"] - 900;
                        proceed = true;
                        profit = 1000f;
                    }
                }
                break;

            
            case 9:
                if (costType == 1)
                {
                    // The charge comes from iDiamond, so changing that field changes the price
                    // without touching the recipe.
                    if (ResourcesManager.instance.Resources["Diamond"] >= iDiamond)
                    {
                        ResourcesManager.instance.Resources["Diamond"] = ResourcesManager.instance.Resources["Diamond"] - iDiamond;
                        proceed = true;
                        profit = 1000f;
                    }
                }
                break;
        }

        if (proceed == true)
        {
            factoryParticles.Play();
            SoundManager.Play("steamForgeSound");
            // The warehouse is shown while its panels are updated, then hidden again before the
            // feedback starts.
            WarehouseScene.SetActive(true); //reveal warehouse UI

            Trophy newTrophy = new Trophy();
            // The stored level is one-based, matching the switch cases.
            newTrophy.level = selectedTrophyIndex + 1;
            newTrophy.sellPrice = profit;

            // Only the sprite is chosen here; level and sellPrice are already set, so the sprite
            // cycle does not affect the price.
            switch (selectedTrophyIndex + 1)
            {
                case 1:
                    newTrophy.trophySprite = trophyLevel1;
                    break;

                case 2:
                    newTrophy.trophySprite = trophyLevel2;
                    break;

                case 3:
                    newTrophy.trophySprite = trophyLevel3;
                    break;

                case 4:
                    newTrophy.trophySprite = trophyLevel1;
                    break;

                case 5:
                    newTrophy.trophySprite = trophyLevel2;
                    break;

                case 6:
                    newTrophy.trophySprite = trophyLevel3;
                    break;

                case 7:
                    newTrophy.trophySprite = trophyLevel1;
                    break;

                case 8:
                    newTrophy.trophySprite = trophyLevel2;
                    break;

                case 9:
                    newTrophy.trophySprite = trophyLevel30;
                    break;
            }

            // Added at the end, so its list position is the warehouse child panel activated next.
            trophies.Add(newTrophy);

            TrophySellPanel trophyPanel = warehouseTrophyPanels.transform.GetChild(trophies.IndexOf(newTrophy)).GetComponent<TrophySellPanel>();
            trophyPanel.activateTrophy();

            // Refreshes every sell panel so stored trophies and empty slots stay in step with the
            // list.
            updateSellTrophyPanels();
            WarehouseScene.SetActive(false);

            // Passes the same costType so that only the button that was used is disabled.
            StartCoroutine(displayDone(costType));
        }
        else
        {
            Debug.Log("Not enough minerals || trophy storage");
            StartCoroutine(displayNotEnoughResources(costType));
        }
    }

    /// <summary>
    /// Activates the panel at each trophy's list position when that panel's own index agrees, then
    /// resets panels from trophies.Count up to 8. For example, with 3 trophies, panels 3 to 8 are
    /// cleared. warehouseTrophyPanels needs at least nine children.
    /// </summary>
    public void updateSellTrophyPanels()
    {
        foreach (Trophy trophy in trophies)
        {
            TrophySellPanel trophyPanel = warehouseTrophyPanels.transform.GetChild(trophies.IndexOf(trophy)).GetComponent<TrophySellPanel>();
            if(trophies.IndexOf(trophy) == trophyPanel.index)
            {
                trophyPanel.activateTrophy();
            }
        }

        // The bound is fixed at 9 rather than trophyCapacity, matching the nine sell panels.
        for (int i = trophies.Count; i < 9; i++)
        {
            TrophySellPanel panel = warehouseTrophyPanels.transform.GetChild(i).GetComponent<TrophySellPanel>();
            panel.resetPanel();
        }
    }

    /// <summary>
    /// Disables the upgrade button for two seconds while its label shows, in red, how many coins
    /// are missing, then restores the colour and the fixed upgrade label.
    /// </summary>
    public IEnumerator displayRequiredGold(int gc)
    {
        btn.interactable = false;
        Color previousColor = buttonText.color;
        buttonText.color = Color.red;
        buttonText.text = gc + "gc more required!";
        yield return new WaitForSeconds(2f);
        buttonText.color = previousColor;
        buttonText.text = "Upgrade\nFactory";
        btn.interactable = true;
    }

    /// <summary>
    /// Same two-second pattern as displayRequiredGold, telling the player to upgrade the town hall
    /// first.
    /// </summary>
    public IEnumerator displayUpgradeTownHall()
    {
        btn.interactable = false;
        Color previousColor = buttonText.color;
        buttonText.color = Color.red;
        buttonText.text = "Upgrade\nTownHall";
        yield return new WaitForSeconds(2f);
        buttonText.color = previousColor;
        buttonText.text = "Upgrade\nFactory";
        btn.interactable = true;
    }

    /// <summary>
    /// Disables the manufacture button that was used and shows "Done!" in green in the level text
    /// for one second, then writes the factory level back and re-enables that button.
    /// </summary>
    public IEnumerator displayDone(int costType)
    {
        switch(costType)
        {
            case 0:
                manufactureButton0.interactable = false;
                break;

            case 1:
                manufactureButton1.interactable = false;
                break;

            case 2:
                manufactureButton2.interactable = false;
                break;
        }
        Color previousColor = levelText.color;
        levelText.text = "Done!";
        levelText.color = Color.green;
        yield return new WaitForSeconds(1f);
        levelText.color = previousColor;
        levelText.text = "Level: " + level;

        switch (costType)
        {
            case 0:
                manufactureButton0.interactable = true;
                break;

            case 1:
                manufactureButton1.interactable = true;
                break;

            case 2:
                manufactureButton2.interactable = true;
                break;
        }

    }

    /// <summary>
    /// Swaps the cost text for costType with a red message for two seconds, then restores the saved
    /// text and colour. All three buttons stay disabled meanwhile, so a second press can't save the
    /// red message as the text to restore.
    /// </summary>
    public IEnumerator displayNotEnoughResources(int costType)
    {
        Color previousColor = Color.white;
        string previousTextString = "";

        manufactureButton0.interactable = false;
        manufactureButton1.interactable = false;
        manufactureButton2.interactable = false;

        // An unknown costType changes no text but still disables all three buttons for two
        // seconds.
        switch (costType)
        {
            case 0:
                previousTextString = costText0.text;
                previousColor = costText0.color;
                costText0.text = "Not enough resources!";
                costText0.color = Color.red;
                break;

            case 1:
                previousTextString = costText1.text;
                previousColor = costText1.color;
                costText1.text = "Not enough resources!";
                costText1.color = Color.red;
                break;

            case 2:
                previousTextString = costText2.text;
                previousColor = costText2.color;
                costText2.text = "Not enough resources!";
                costText2.color = Color.red;
                break;
        }

        yield return new WaitForSeconds(2f);

        switch (costType)
        {
            case 0:
                costText0.color = previousColor;
                costText0.text = previousTextString;
                break;

            case 1:
                costText1.color = previousColor;
                costText1.text = previousTextString;
                break;

            case 2:
                costText2.color = previousColor;
                costText2.text = previousTextString;
                break;
        }
        manufactureButton0.interactable = true;
        manufactureButton1.interactable = true;
        manufactureButton2.interactable = true;
    }

}
