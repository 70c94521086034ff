/*
 * Runs one gem mine. It registers itself in the shared static mines array by its sibling position,
 * earns xp through the gainXp coroutine, and in Update counts down to a timed drop that adds
 * materials to ResourcesManager. dropResources stamps the drop time and saves it with ES2 under a
 * per-player, per-mine tag, so drops missed since that time are paid after Start reloads it.
 * Unlocking and upgrading spend game coins. A mine's unlock button appears only once the previous
 * mine in the array reaches 100 xp. Update also layers particles and canvases above the mine
 * screen while lsObj is active and hides them otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Mine : MonoBehaviour
{
    /// <summary>
    /// Each mine's Start stores itself at its sibling index, and Update reads slot index - 1 to
    /// decide when to show the unlock button.
    /// </summary>
    public static Mine[] mines = new Mine[5]; // Limiting mines per user is 5 mines

	public int index; // mine index
	public bool unlocked; // is this gem mine unlocked?
	public float xp; // experience of the Gem Mine
	/// <summary>
	/// Seconds in the current drop cycle, normally 7200 (two hours). The first overdue catch-up
	/// after Start sets it to the leftover seconds so the countdown keeps its schedule.
	/// </summary>
	public int secUntilDrop = 7200;
    /// <summary>
    /// DateTime.Now ticks of the last drop. dropResources writes and saves it, and Start loads it.
    /// </summary>
    public long lastResourceDrop;

	public Text xpText; // xp text
	public Text levelText; // level text
	public Text speedText;
	public Text resourceDropTimerText; // text containing time until next resources will be dropped in this mine

	public Image mineralsImage; // drop mineral image
	public Button unlockButton; // unlock button
	public Button upgradeButton; // upgrade button
	public GameObject lockedMine; // locked sprite of this gem mine 
	public GameObject unlockedMine; // unlocked sprite of this gem mine 
	public GameObject miner;

	public int level = 1;
	public float xpPerSec = 0.002315f; // base 0.002315f == 100% in approximately 12 hours
	/// <summary>
	/// Raised by 100 on each successful upgrade and written to the ground particles'
	/// force-over-lifetime y.
	/// </summary>
	public float forceOverLifetimeY = 0.0f;

	public ParticleSystem groundParticles;
	public ParticleSystem groundExplosionParticles;

    // mining stuff
    public GameObject MinesSceneObj;
    public GameObject MapScreenObj;
    public GameObject PotionsScrollView;
    public GameObject lsObj;
    public GameObject fillArea;
    public GameObject minerLM;
    public GameObject speedPreviewPanel;

    public Canvas MineScreenCanvas;
    public Canvas MapScreenCanvas;
    public Renderer groundParticlesRenderer;
    public Canvas minerLMCanvas;
    public Canvas fillAreaCanvas;
    public Canvas speedPreviewPanelCanvas;
    public string username = "";
    public float minerAnimSpeed = 0.5f;
    public float minerAnimSpeedLM = 0.5f;

    /// <summary>
    /// Speed multiplier shown by loadMineData. Only 2, 3 and 5 recolour the label; any other value
    /// leaves the "x1" text set in Start.
    /// </summary>
    public int speed = 1;

    /// <summary>
    /// False until Update pays its first overdue drop, which marks the post-load catch-up as done.
    /// </summary>
    private bool bStart = false;

    /// <summary>
    /// Set by the first gainXp run so later StartCoroutine calls on this mine exit at once.
    /// </summary>
    private bool gainingXp = false;

    private void Start()
	{
		// Sibling order decides index, which serves both as the array slot and as the suffix of
		// the save tag.
		index = transform.GetSiblingIndex();
		Mine.mines[index] = this;

		lockedMine.SetActive(true);
		unlockedMine.SetActive(false);

        speedText.text = "x1";

        // Only the first mine starts unlocked and earning xp; the others wait for unlockMine.
        if (index == 0)
		{
			unlocked = true;
			unlockedMine.SetActive(true);
			lockedMine.SetActive(false);
			StartCoroutine(gainXp());
		}
		else
		{
			unlocked = false;
		}

		levelText.text = level.ToString();

		username = PlayerPrefs.GetString("LoginUsername");
		if (username == string.Empty)
		{
			username = "Guest";
		}
		// The key names the player's ".sg" file with one tag per mine, so each player and each
		// mine keeps a separate timer.
		if (ES2.Exists(username + ".sg?tag=LastResourceDropMine" + index))
		{
			// Once a saved time is loaded, the next Update measures the elapsed time against it
			// and pays any drops missed in the meantime.
			lastResourceDrop = ES2.Load<long>(username + ".sg?tag=LastResourceDropMine" + index);
			loadMineData();
		}
		else if(index == 0)
		{
            // A new player's first mine gives its first drop, which also stamps the drop time as
            // now and saves it.
            dropResources(1);
        }
        bStart = false;
    }

    private void Update()
    {
        // While lsObj is active, elements stack above the mine screen canvas: ground particles at
        // +1, the miner at +2, the fill area and speed preview at +3. Otherwise particles go
        // behind the map canvas and the canvases are disabled.
        if (lsObj.activeSelf)
        {
            if (!groundParticles.isPlaying)
            {
                var groundPartMain = groundParticles.main;
                groundPartMain.loop = true;
                groundParticles.Play();
            }
            if (groundParticlesRenderer.sortingOrder != MineScreenCanvas.sortingOrder + 1)
                groundParticlesRenderer.sortingOrder = MineScreenCanvas.sortingOrder + 1;

            if (!fillAreaCanvas.isActiveAndEnabled)
            {
                fillAreaCanvas.enabled = true;
                fillAreaCanvas.sortingOrder = MineScreenCanvas.sortingOrder + 3;
            }
            if (!minerLMCanvas.isActiveAndEnabled)
            {
                minerLMCanvas.enabled = true;
                minerLMCanvas.sortingOrder = MineScreenCanvas.sortingOrder + 2;
            }
            if (speedPreviewPanelCanvas.sortingOrder != MineScreenCanvas.sortingOrder + 3)
                speedPreviewPanelCanvas.sortingOrder = MineScreenCanvas.sortingOrder + 3;
        }
        else if (!lsObj.activeSelf)
        {
            if (groundParticles.isPlaying)
            {
                var groundPartMain = groundParticles.main;
                groundPartMain.loop = false;
                groundParticles.Stop();
                groundParticles.Clear();
            }
            if (groundParticlesRenderer.sortingOrder != MapScreenCanvas.sortingOrder - 1)
                groundParticlesRenderer.sortingOrder = MapScreenCanvas.sortingOrder - 1;
            if (fillAreaCanvas.isActiveAndEnabled)
                fillAreaCanvas.enabled = false;
            if (minerLMCanvas.isActiveAndEnabled)
                minerLMCanvas.enabled = false;
        }


        // unlock button enabling when previous mine reaches 100 xp
        if (index != 0 && !unlocked && Mine.mines[index - 1].xp >= 100)
        {
            unlockButton.gameObject.SetActive(true);
        }
        else if (!unlocked)
        {
            // A locked mine whose predecessor lacks 100 xp stops here, so the xp and timer logic
            // below never runs for it.
            unlockButton.gameObject.SetActive(false);
            return;
        }


        // While the locked sprite still shows, xp is held at zero and the drop timer does not run.
        if (lockedMine.activeSelf)
		{
			xp = 0;
			return;
		}

		// maximize xp to 100
		if (xp >= 100 && level < TownHall.level) // upgrade Gem Mine when they reach max xp
		{
			// This clamp repeats the one in gainXp. The button is only offered while level is
			// below TownHall.level.
			xp = 100;
			if (!upgradeButton.gameObject.activeSelf)
			{
				upgradeButton.gameObject.SetActive(true);
			}
		}
		// drop resources in certain seconds
		long ticks = System.DateTime.Now.Ticks - lastResourceDrop;
		// Integer division drops the fractional second, so timeRemaining changes once per second
		// even though Update runs every frame.
		long total_seconds = ticks / System.TimeSpan.TicksPerSecond;
		int timeRemaining = secUntilDrop - (int)total_seconds;
		string timeText = string.Empty;
		// Example: timeRemaining 3725 gives 1 hour, (3725 - 3600) / 60 = 2 minutes and 5 seconds,
		// shown as "1h 02m 05s".
		int hours = timeRemaining / 3600;
		int minutes = (timeRemaining - hours * 3600) / 60;
		int seconds = timeRemaining - (hours * 3600) - (minutes * 60);

		timeText += hours.ToString() + "h ";
		timeText += minutes.ToString("D2") + "m ";
		timeText += seconds.ToString("D2") + "s";

		resourceDropTimerText.text = timeText;
		// Exactly zero pays one drop. dropResources resets lastResourceDrop to now, so the next
		// frame starts a fresh 7200-second count.
		if (timeRemaining == 0)
		{
			dropResources(1);
			secUntilDrop = 7200;
		}
		else if (timeRemaining < 0)
		{
			// Overdue, so count how many cycles have passed. With secUntilDrop 7200 and 16000 s
			// elapsed, -8800 becomes -1600 and then 5600, so multiplier is 2.
			int multiplier = 0;
			while (timeRemaining < 0)
			{
				timeRemaining += secUntilDrop;
				multiplier++;
			}
            // On the first catch-up, the leftover 5600 s becomes the next cycle so the original
            // schedule is kept; later overdue frames use a full 7200.
            if (!bStart)
            {
                bStart = true;
                secUntilDrop = timeRemaining;
            }
            else
                secUntilDrop = 7200;

            // Pays every missed cycle at once and restamps the drop time to now.
            dropResources(multiplier);
		}
	}

	public void loadMineralsImage()
	{
		// Level 1, or any level outside 2–10, leaves the sprite unchanged; levels 9 and 10 share
		// the diamond sprite.
		switch (level) // different mineral sprites for specific tiers of gem mines
		{
			case 2:
				mineralsImage.sprite = ResourcesManager.instance.steelGroundSprite;
				break;
			case 3:
				mineralsImage.sprite = ResourcesManager.instance.bronzeGroundSprite;
				break;
			case 4:
				mineralsImage.sprite = ResourcesManager.instance.copperGroundSprite;
				break;
			case 5:
				mineralsImage.sprite = ResourcesManager.instance.titaniumGroundSprite;
				break;
			case 6:
				mineralsImage.sprite = ResourcesManager.instance.platinumGroundSprite;
				break;
			case 7:
				mineralsImage.sprite = ResourcesManager.instance.silverGroundSprite;
				break;
			case 8:
				mineralsImage.sprite = ResourcesManager.instance.goldGroundSprite;
				break;
			case 9:
				mineralsImage.sprite = ResourcesManager.instance.diamondGroundSprite;
				break;
			case 10:
				mineralsImage.sprite = ResourcesManager.instance.diamondGroundSprite;
				break;
		}
	}

	/// <summary>
	/// Costs 10 game coins. With enough coins but a mine that is already unlocked, nothing happens.
	/// </summary>
	public void unlockMine()
	{
		int requiredGold = 10;
		if ((ResourcesManager.instance.gameCoins - requiredGold) >= 0)
		{
			if (!unlocked)
			{
				ResourcesManager.instance.gameCoins -= requiredGold;
				SoundManager.Play("EarthHit");
				unlocked = true;
				lockedMine.SetActive(false);
				unlockedMine.SetActive(true);
				xp = 0;
				StartCoroutine(gainXp());
				// Gives the first drop at once and saves the drop time, which starts this mine's
				// two-hour cycle.
				dropResources(1);
			}
		}
		else
		{
			// Shows the shortfall: with 4 coins, |4 - 10| = 6, so the button reads "6gc more
			// required!" for two seconds.
			StartCoroutine(displayRequiredGold(unlockButton, Mathf.Abs((int)ResourcesManager.instance.gameCoins - requiredGold)));
		}
	}

	/// <summary>
	/// Adds xpPerSec once per second, so filling to 100 takes about 100 / 0.002315 ≈ 43,200 steps.
	/// Start, loadMineData and EasySaveManager.loadScreens all start it, so only the first loop runs.
	/// </summary>
	public IEnumerator gainXp()
	{
        if (gainingXp) yield break;
        gainingXp = true;
        while (true)
        {
            if (xp < 100)
            {
                xp += xpPerSec;
                xpText.text = Mathf.Round(xp).ToString() + " / 100%"; // text value
            }
            else if (xp >= 100)
            {
                // Past 100 the value is clamped, so Update's upgrade check sees exactly 100.
                xp = 100;
                xpText.text = Mathf.Round(xp).ToString() + " / 100%"; // text value
            }

            yield return new WaitForSeconds(1);
        }
	}

	/// <summary>
	/// The cost depends on the current level, from 10 coins at level 1 up to 1000 at level 9. Any
	/// other level keeps the cost at 0.
	/// </summary>
	public void upgradeMine()
	{
		int requiredGold = 0;
		switch (level)
		{
			case 1:
				requiredGold = 10;
				break;
			case 2:
				requiredGold = 15;
				break;
			case 3:
				requiredGold = 25;
				break;
			case 4:
				requiredGold = 50;
				break;
			case 5:
				requiredGold = 100;
				break;
			case 6:
				requiredGold = 150;
				break;
			case 7:
				requiredGold = 250;
				break;
			case 8:
				requiredGold = 400;
				break;
			case 9:
				requiredGold = 1000;
				break;
		}

		// On success the level rises by one and xp resets, so the mine must refill to 100 before
		// Update shows the button again.
		if ((ResourcesManager.instance.gameCoins - requiredGold) >= 0)
		{
			ResourcesManager.instance.gameCoins -= requiredGold;
			level++;
			groundExplosionParticles.Play();
			SoundManager.Play("EarthHit");

			// Each upgrade adds 100 to the stored force; starting from 0, three upgrades push the
			// ground particles with y = 300.
			forceOverLifetimeY += 100.0f;
			ParticleSystem.ForceOverLifetimeModule groundPartFOL = groundParticles.forceOverLifetime;
			groundPartFOL.y = forceOverLifetimeY;

			levelText.text = level.ToString();
			xp = 0;
			xpText.text = xp.ToString();
            upgradeButton.gameObject.SetActive(false);
        }
		else
		{
			StartCoroutine(displayRequiredGold(upgradeButton, Mathf.Abs((int)ResourcesManager.instance.gameCoins - requiredGold)));
		}
        // Runs after both outcomes, so the mineral sprite matches the current level either way.
        loadMineralsImage();
    }

	/// <summary>
	/// amount is the number of drop cycles to pay. Level 1 adds amount coal; higher levels pick one
	/// resource by rng band and add amount * level. Example: level 3, amount 2 and rng 0.45 land in
	/// the steel band and add 6 steel.
	/// </summary>
	public void dropResources(int amount)
	{
		if (!unlocked)
			return;

		// Random.value lies in [0, 1], and the bands below split that range between the resources.
		float rng = UnityEngine.Random.value;

		switch (level)
		{
			case 1:
				ResourcesManager.instance.Resources["Coal"] += amount;        // drop coal only
				break;
			case 2:
				if (rng < 0.5f) // 50% chance to get coal
					ResourcesManager.instance.Resources["Coal"] += amount * level;
				else            // 50% chance to get steel
					ResourcesManager.instance.Resources["Steel"] += amount * level;
				break;
            case 3:
                if (rng <= 0.2f)          // 20% chance to get coal
                    ResourcesManager.instance.Resources["Coal"] += amount * level;
                else if (rng > 0.2 && rng <= 0.6) // 40% chance to get steel
                    ResourcesManager.instance.Resources["Steel"] += amount * level;
                else if (rng > 0.6)                 // 40% chance to get bronze
                    ResourcesManager.instance.Resources["Bronze"] += amount * level;
				break;
			case 4:
                if (rng <= 0.4f)               // 40% chance to get steel
                    ResourcesManager.instance.Resources["Steel"] += amount * level;
                else if (rng > 0.4 && rng <= 0.7) // 30% chance to get bronze
                    ResourcesManager.instance.Resources["Bronze"] += amount * level;
                else if (rng > 0.7)                   // 30% chance to get copper
                    ResourcesManager.instance.Resources["Copper"] += amount * level;
                break;
			case 5:
                if (rng <= 0.1f)                    // 10% chance to get steel
                    ResourcesManager.instance.Resources["Steel"] += amount * level; 
                else if (rng > 0.1 && rng <= 0.4)       // 30% chance to get bronze
                    ResourcesManager.instance.Resources["Bronze"] += amount * level;
                else if (rng > 0.4)                         // 60% chance to get copper
                    ResourcesManager.instance.Resources["Copper"] += amount * level;
                break;
			case 6:
                if (rng <= 0.1f)                    // 10% chance to get bronze
                    ResourcesManager.instance.Resources["Bronze"] += amount * level; 
                else if (rng > 0.1 && rng <= 0.55)      // 45% chance to get copper
                    ResourcesManager.instance.Resources["Copper"] += amount * level;
                else if (rng > 0.55)                        // 45% chance to get titanium
                    ResourcesManager.instance.Resources["Titanium"] += amount * level;
                break;
			case 7:
                if (rng <= 0.2f)              // 20% chance to get copper
                    ResourcesManager.instance.Resources["Copper"] += amount * level; 
                else if (rng > 0.2 && rng <= 0.6) // 40% chance to get titanium
                    ResourcesManager.instance.Resources["Titanium"] += amount * level;
                else if (rng > 0.6)                   // 40% chance to get platinum
                    ResourcesManager.instance.Resources["Platinum"] += amount * level;
                break;
			case 8:
                if (rng < 0.5f)                 // 50% chance to DROP platinum
                    ResourcesManager.instance.Resources["Platinum"] += amount * level;
                else                            // 50% chance to DROP silver
                    ResourcesManager.instance.Resources["Silver"] += amount * level;
                break;
			case 9:
                if (rng <= 0.1f)                    // 10% chance to get platinum
                    ResourcesManager.instance.Resources["Platinum"] += amount * level;
                else if (rng > 0.1 && rng <= 0.8)       // 70% chance to get silver
                    ResourcesManager.instance.Resources["Silver"] += amount * level;
                else if (rng > 0.8)                         // 20% chance to get gold
                    ResourcesManager.instance.Resources["Gold"] += amount * level;
                break;
			case 10:
                if (rng <= 0.5f)                // 50% chance to DROP silver
                    ResourcesManager.instance.Resources["Silver"] += amount * level;
                else if (rng > 0.5 && rng <= 0.51)  // 1% chance to DROP gold
                    ResourcesManager.instance.Resources["Gold"] += amount * level;
                else if (rng > 0.51)                    // 49% chance to DROP diamond
                    ResourcesManager.instance.Resources["Diamond"] += amount * level;
                break;
		}
		// Stamped and saved even when the level matches no case, so every call on an unlocked mine
		// restarts the timer.
		lastResourceDrop = System.DateTime.Now.Ticks;
		ES2.Save(lastResourceDrop, username + ".sg?tag=LastResourceDropMine" + index);
	}

	/// <summary>
	/// Disables the button for two seconds while its child label shows the gc shortfall in red,
	/// then restores the label's colour and text.
	/// </summary>
	public IEnumerator displayRequiredGold(Button btn, int gc)
	{
		Text btnTxt = btn.gameObject.GetComponentInChildren<Text>();
		btn.interactable = false;
		Color previousColor = btnTxt.color;
		string previousText = btnTxt.text;
		btnTxt.color = Color.red;
		btnTxt.text = gc + "gc more required!";
		yield return new WaitForSeconds(2);

		btnTxt.color = previousColor;
		btnTxt.text = previousText;
		btn.interactable = true;
	}

	/// <summary>
	/// Gives the same two-second warning as displayRequiredGold, but reads the Text on the upgrade
	/// button's own object and shows a fixed TownHall message.
	/// </summary>
	public IEnumerator displayUpgradeTownHall()
	{
		Text btnText = upgradeButton.GetComponent<Text>();
		Color previousColor = btnText.color;
		string previousText = btnText.text;
		upgradeButton.interactable = false;
		btnText.color = Color.red;
		btnText.text = "Upgrade\nTownHall";
		yield return new WaitForSeconds(2);

		btnText.color = previousColor;
		btnText.text = previousText;
		upgradeButton.interactable = true;
	}

    /// <summary>
    /// Refreshes the visuals from the current field values: level and xp labels, unlocked sprite,
    /// miner animation speed, mineral sprite, speed label and particle simulation speed.
    /// </summary>
    public void loadMineData()
    {
        string username = PlayerPrefs.GetString("LoginUsername");
        if (username == string.Empty)
        {
            username = "Guest";
        }

        levelText.text = level.ToString();
        xpText.text = xp.ToString();

        if (unlocked && !unlockedMine.activeSelf)
        {
            lockedMine.SetActive(false);
            unlockedMine.SetActive(true);
            upgradeButton.gameObject.SetActive(false);
        }

        // minerAnimSpeed drives both the miner animator and, below, the ground particles'
        // simulation speed, so the two stay in step.
        minerLM.GetComponent<Animator>().speed = minerAnimSpeed;

        loadMineralsImage();

        Color32 new_color = Color.white;
        // Example: speed 3 writes "x3" in green, while 1 or 4 match no case and keep the current
        // label.
        switch (speed)
        {
            case 2:
                new_color = new Color32(255, 0, 91, 255);
                speedText.text = "x" + speed;
                speedText.color = new_color;
                break;
            case 3:
                new_color = new Color32(144, 239, 8, 255);
                speedText.text = "x" + speed;
                speedText.color = new_color;
                break;
            case 5:
                new_color = new Color32(104, 3, 192, 255);
                speedText.text = "x" + speed;
                speedText.color = new_color;
                break;
        }

        ParticleSystem.MainModule groundPartMain = groundParticles.main;
        groundPartMain.simulationSpeed = minerAnimSpeed;

        // gainingXp stops this from starting a second loop if one is already running.
        if (unlocked)
            StartCoroutine(gainXp());
    }
}
