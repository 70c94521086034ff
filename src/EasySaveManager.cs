/*
 * Saves and restores the player's game state under keys built from the stored login name, or Guest
 * when none is set; each key is that name plus .sg?tag= and a section name. saveGame writes
 * resources, coins, building levels, trophies, potions and one minesData record per mine, with the
 * save time in ticks. It runs on quit and on pause as long as no entry of Mine.mines is null.
 * loadGame reads trophies and potions at once, then loadScreens activates the screens, waits one
 * fixed step, restores the rest and credits each unlocked mine with xp for the time since its
 * save. Regaining focus after losing it credits the same offline xp without a full load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EasySaveManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null before this component's Start runs.
    /// </summary>
    public static EasySaveManager instance;
    public GameObject minesScreen;
    public GameObject warehouseScreen;
    public GameObject factoryScreen;
    public GameObject townhall;
    public GameObject lsObj;

    public GameObject MineScreen;
    public GameObject MapScreen;
    public GameObject FactoryScreen;
    public GameObject WarehouseScreen;
    public GameObject MarketScreen;
    public GameObject PotionsScreen;

    bool bFocus = false;
    /// <summary>
    /// DateTime ticks at the last loss of focus; 0 until focus is first lost.
    /// </summary>
    long focusLostTicks = 0;

    /// <summary>
    /// Reused by saveGame, which fills one slot per mine in Mine.mines order; its five slots bound
    /// how many mines it can hold.
    /// </summary>
    minesData[] allMinesData = new minesData[5];

    string username = string.Empty;

    public void Start()
    {
        instance = this;
        bFocus = true;
    }

    void OnApplicationQuit()
    {
        // Any null mine aborts the save entirely.
        foreach (var item in Mine.mines)
        {
            if (item == null)
            {
                return;
            }
        }

        saveGame();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // As on quit, a null mine skips the save; only a pause saves, not a resume.
        foreach (var item in Mine.mines)
        {
            if (item == null)
            {
                return;
            }
        }
        if (pauseStatus)
        {
            saveGame();
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            bFocus = false;
            focusLostTicks = System.DateTime.Now.Ticks;
        }
        else
        {
            // Offline experience is credited only when focus comes back after being lost, not on
            // the first focus after Start, and only when the player has a save.
            if (!bFocus)
            {
                bFocus = true;

                username = PlayerPrefs.GetString("LoginUsername");
                if (username == string.Empty)
                {
                    username = "Guest";
                }

                if (!ES2.Exists(username + ".sg?tag=Mines"))
                {
                    return;
                }

                // This local array shadows the field, so the field saveGame fills is left
                // untouched. Slot i matches position i in Mine.mines, which is why i advances for
                // null mines too.
                minesData[] allMinesData = ES2.LoadArray<minesData>(username + ".sg?tag=Mines");
                int i = 0;
                foreach (var mine in Mine.mines)
                {
                    if (mine != null)
                    {
                        long ticks;
                        long.TryParse(allMinesData[i].LastTime, out ticks);
                        // Time away counts from the later of the save and the loss of focus, so
                        // play time and time already credited are not credited again. A LastTime
                        // that does not parse leaves ticks at 0, so the loss of focus counts.
                        ticks = System.Math.Max(ticks, focusLostTicks);

                        long ticksDiffrence = System.DateTime.Now.Ticks - ticks;

                        // DateTime ticks are 100 ns, so there are 10,000,000 per second, and
                        // integer division drops the remainder. For example, 90 minutes away is
                        // 5400 s, and a mine with xpPerSec 2 gains 10800 xp.
                        long secDiffrence = ticksDiffrence / 10000000;

                        mine.xp += mine.xpPerSec * secDiffrence;
                    }
                    i++;
                }
            }
        }
    }

    public void saveGame()
    {
        username = PlayerPrefs.GetString("LoginUsername");
        if (username == string.Empty)
        {
            username = "Guest";
        }

        Debug.Log(username + " SAVE GAME");

        ES2.Save(ResourcesManager.instance.Resources, username + ".sg?tag=ResourcesDict");
        ES2.Save(ResourcesManager.instance.ResourcesCapacities, username + ".sg?tag=ResourcesCapacitiesDict");
        ES2.Save(ResourcesManager.instance.gameCoins, username + ".sg?tag=GameCoins");

        // The coroutine saves TownHall.level before its first yield, so that value is written
        // during this call; hiding the screen happens a fixed step later.
        StartCoroutine(saveScreens());

        ES2.Save(Warehouse.level, username + ".sg?tag=WarehouseLevel");
        ES2.Save(Factory.instance.level, username + ".sg?tag=FactoryLevel");
        ES2.Save(Factory.trophies, username + ".sg?tag=Trophies");

        ES2.Save(PotionsManager.potions, username + ".sg?tag=Potions");

        int i = 0;
        foreach (var mine in Mine.mines)
        {
            allMinesData[i].index = mine.index;
            allMinesData[i].unlocked = mine.unlocked;
            allMinesData[i].level = mine.level;
            allMinesData[i].xp = mine.xp;
            allMinesData[i].xpPerSec = mine.xpPerSec;
            allMinesData[i].minerAnimSpeed = mine.minerLM.GetComponent<Animator>().speed;
            allMinesData[i].speed = mine.speed;
            allMinesData[i].forceOverLifetimeY = mine.forceOverLifetimeY;
            // Every record gets the same save time; OnApplicationFocus and loadScreens measure
            // offline time from it.
            allMinesData[i].LastTime = System.DateTime.Now.Ticks.ToString();

            i++;
        }

        ES2.Save(allMinesData, username + ".sg?tag=Mines");
    }

    public void loadGame()
    {
        username = PlayerPrefs.GetString("LoginUsername");
        if (username == string.Empty)
        {
            username = "Guest";
        }

        // With no save file, nothing is loaded and the current state stays as it is.
        if (ES2.Exists(username + ".sg"))
        {
            Debug.Log(username + " LOAD GAME");

            Factory.trophies = ES2.LoadList<Trophy>(username + ".sg?tag=Trophies");

            Factory.instance.updateSellTrophyPanels();

            PotionsManager.potions = ES2.LoadArray<Potion>(username + ".sg?tag=Potions");

            var savedMinesData = ES2.LoadArray<minesData>(username + ".sg?tag=Mines");

            // Mines data is read here and passed in; the remaining sections load in loadScreens
            // after its screens are active.
            StartCoroutine(loadScreens(savedMinesData));
        }
    }

    public IEnumerator saveScreens()
    {
        // Shown for one fixed step, then the parent is hidden again; townhall itself stays active
        // under it.
        townhall.transform.parent.gameObject.SetActive(true);
        townhall.SetActive(true);
        ES2.Save(TownHall.level, username + ".sg?tag=TownHallLevel");
        yield return new WaitForFixedUpdate();
        townhall.transform.parent.gameObject.SetActive(false);
    }

    public IEnumerator loadScreens(minesData[] mData)
    {
        minesScreen.SetActive(true);
        warehouseScreen.SetActive(true);
        factoryScreen.SetActive(true);
        townhall.transform.parent.gameObject.SetActive(true);
        townhall.SetActive(true);

        // Waits one fixed step after activating the screens before any data is read or applied to
        // them.
        yield return new WaitForFixedUpdate();

        ResourcesManager.instance.Resources = ES2.LoadDictionary<string, int>(username + ".sg?tag=ResourcesDict");
        ResourcesManager.instance.ResourcesCapacities = ES2.LoadDictionary<string, int>(username + ".sg?tag=ResourcesCapacitiesDict");
        ResourcesManager.instance.gameCoins = ES2.Load<float>(username + ".sg?tag=GameCoins");
        TownHall.level = ES2.Load<int>(username + ".sg?tag=TownHallLevel");
        if (TownHall.instance)
        {
            TownHall.instance.levelText.text = "Level: " + TownHall.level;
        }
        Warehouse.level = ES2.Load<int>(username + ".sg?tag=WarehouseLevel");
        int i = 0;
        // mData is read in the same index order saveGame wrote it, so Mine.mines must be in that
        // order and no longer than the saved array.
        foreach (var mine in Mine.mines)
        {
            mine.level = mData[i].level;
            mine.xp = mData[i].xp;
            mine.xpPerSec = mData[i].xpPerSec;
            mine.minerAnimSpeed = mData[i].minerAnimSpeed;
            mine.speed = mData[i].speed;
            mine.forceOverLifetimeY = mData[i].forceOverLifetimeY;
            mine.unlocked = mData[i].unlocked;
            // Only speeds 2, 3 and 5 change the speed label; their colors are the Color32 values
            // DragDropPotion uses for potion2, potion1 and potion3. Any other speed leaves the
            // label as it was.
            switch (mine.speed)
            {
                case 2:
                    Color32 yellowSpeed = new Color32(255, 0, 91, 255);
                    mine.speedText.text = "x" + mine.speed;
                    mine.speedText.color = yellowSpeed;
                    break;
                case 3:
                    yellowSpeed = new Color32(144, 239, 8, 255);
                    mine.speedText.text = "x" + mine.speed;
                    mine.speedText.color = yellowSpeed;
                    break;
                case 5:
                    yellowSpeed = new Color32(104, 3, 192, 255);
                    mine.speedText.text = "x" + mine.speed;
                    mine.speedText.color = yellowSpeed;
                    break;
            }
            long ticks;
            long.TryParse(mData[i].LastTime, out ticks);

            // Unlike the focus handler, offline time here counts only from the saved LastTime,
            // with the same ticks-to-seconds division.
            long ticksDiffrence = System.DateTime.Now.Ticks - ticks;

            long secDiffrence = ticksDiffrence / 10000000;

            // Locked mines have their xp cleared instead of gaining it.
            if (mine.unlocked)
            {
                mine.xp += mine.xpPerSec * secDiffrence;
            }
            else
            {
                mine.xp = 0;
            }
            // loadMineData runs after all fields are set, and gainXp starts only for unlocked
            // mines.
            mine.loadMineData();
            if (mine.unlocked)
            {
                StartCoroutine(mine.gainXp());
            }

            i++;
        }
        // The factory level is applied after all mines, then the screens are hidden again;
        // townhall stays active under its hidden parent.
        int savedFactoryLevel = ES2.Load<int>(username + ".sg?tag=FactoryLevel");
        Factory.instance.level = savedFactoryLevel;
        Factory.instance.loadFactoryPanels();
        townhall.transform.parent.gameObject.SetActive(false);
        minesScreen.SetActive(false);
        warehouseScreen.SetActive(false);
        factoryScreen.SetActive(false);
    }

}
