/*
 * Keeps a static town hall level, shows it on levelText, and lets the player spend gameCoins to
 * raise it. When coins fall short, a one-second red message shows the shortfall. The upgrade
 * button is hidden from level 10 on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TownHall : MonoBehaviour {
    /// <summary>
    /// Static, so every instance shares the level. It starts at 1.
    /// </summary>
    public static int level = 1;

    public static TownHall instance;

    public Text levelText;

    public Color levelTextColor;

    public Button upgradebutton;

	// Use this for initialization
	void Start () {
		// The most recently started instance becomes the shared instance.
		if(instance != this)
        {
            instance = this;
        }
        // Stores the label's starting color so toggleUpgradePanel can restore it after a red
        // shortfall message.
        levelTextColor = levelText.color;
        levelText.text = "Level: "+level ;
	}
	
	// Update is called once per frame
	void Update () {
		if(level >= 10)
        {
            if (upgradebutton.gameObject.activeSelf)
            {
                upgradebutton.gameObject.SetActive(false);
            }
        }
        // The button is non-interactable only while displayRequiredGold runs. This check keeps the
        // per-frame refresh from overwriting that red message.
        if(upgradebutton.interactable )
        {
            if (upgradebutton.gameObject.activeSelf)
            {
                levelText.text = "Level: " + level;
            }
        }
	}

    /// <summary>
    /// Flips this panel's active state and restores label, color and button both before and after.
    /// Deactivating the object stops a running displayRequiredGold, which would otherwise leave the
    /// button disabled and the text red.
    /// </summary>
    public void toggleUpgradePanel()
    {
        levelText.text = "Level: " + level;
        levelText.color = levelTextColor;
        upgradebutton.interactable = true;
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }

        levelText.color = levelTextColor;
        levelText.text = "Level: " + level;
        upgradebutton.interactable = true;
    }

    public void upgradeTownhall()
    {
        int reqGold = 0;
        // Costs are 10, 20, 30, 40, 50 for levels 1 to 5, 50 for levels 6 to 8, and 100 for level
        // 9. Any other level costs 0.
        switch (level)
        {
            case 1:
                reqGold = 10;
                break;
            case 2:
                reqGold = 20;
                break;
            case 3:
                reqGold = 30;
                break;
            case 4:
                reqGold = 40;
                break;
            case 5:
                reqGold = 50;
                break;
            case 6:
                reqGold = 50;
                break;
            case 7:
                reqGold = 50;
                break;
            case 8:
                reqGold = 50;
                break;
            case 9:
                reqGold = 100;
                break;
            default:
                break;
        }
        // Example: at level 4 with 35 coins, 35 - 40 is below zero, so no upgrade happens and "5gc
        // more required!" is shown.
        if (ResourcesManager.instance.gameCoins - reqGold >= 0)
        {
            level++;
            ResourcesManager.instance.gameCoins -= reqGold;
            levelText.text = "Level: " + level;
        }
        else
        {
            // The cast drops any fraction of gameCoins before the shortfall is computed.
            StartCoroutine(displayRequiredGold(Mathf.Abs((int)ResourcesManager.instance.gameCoins - reqGold)));
        }
       
    }

    /// <summary>
    /// Disables the button and shows the shortfall in red for one second. It then restores the
    /// saved color and the level text.
    /// </summary>
    public IEnumerator displayRequiredGold(int gc)
    {
        upgradebutton.interactable = false;
        Color previousColor = levelText.color;
        levelText.color = Color.red;
        levelText.text = gc + "gc more required!";
        yield return new WaitForSeconds(1);
        levelText.color = previousColor;
        levelText.text = "Level: " + level;
        upgradebutton.interactable = true;
    }
}
