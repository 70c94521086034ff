/*
 * Checks mine progress against game time: xp gained per second, drop countdowns, drops credited
 * for time away, unlocking the next mine, and upgrades with their level-based costs. Each test
 * starts a fresh game and moves time forward with "wait" or with Reload, which restarts as if that
 * many hours had passed, setting coins, levels and xp directly where a case needs them.
 */
using System;
using UnityEngine;
using Xunit;

public class MineTests : GameTest
{
    [Fact]
    public void UnlockedMineGainsXpPerSecondOfGameTime()
    {
        Start();
        float xp = Mine(1).xp;
        Run("wait 10");
        // Ten seconds at 0.002315 per second add 0.02315, checked to five decimals, while the
        // label still rounds to 0.
        Assert.Equal(xp + 10 * 0.002315f, Mine(1).xp, 5);
        Assert.Equal("0 / 100%", Text("Mines/Content/Mine1/Unlocked/Xp"));
        Assert.Equal(0, Mine(2).xp);
        // Reload(0) restarts with no time away, and xp keeps growing at the same rate afterwards.
        Reload(0);
        xp = Mine(1).xp;
        Run("wait 10");
        Assert.Equal(xp + 10 * 0.002315f, Mine(1).xp, 5);
    }

    [Fact]
    public void DropCountdownShowsAndMissedDropsComeOnStartMultiplied()
    {
        Start();
        Assert.Matches("^(2h 00m 00s|1h 59m 5[89]s)$", Text("Mines/Content/Mine1/Unlocked/Timer"));
        Run("quit");
        int coal = Stock["Coal"];
        Reload(5);
        // 5 h away is two missed drops of 1 coal at level 1; the next lands on the 2-hour grid.
        Assert.Equal(coal + 2, Stock["Coal"]);
        Assert.Matches("^(1h 00m 00s|0h 59m 5[89]s)$", Text("Mines/Content/Mine1/Unlocked/Timer"));
        Assert.False(System.IO.File.Exists(System.IO.Path.Combine(dataFolder, ".sg")));
    }

    [Fact]
    public void NextMineUnlocksForTenCoinsOnceThePreviousHasFullXp()
    {
        Start();
        Assert.False(Find("Mines/Content/Mine2/Locked/Unlock").activeSelf);
        Reload(12);
        // Twelve hours give 12 × 3600 × 0.002315 = 100.008 xp, just over full.
        Assert.True(Mine(1).xp >= 100);
        Coins = 4;
        Run("click Mines/Content/Mine2/Locked/Unlock");
        // The shortfall is 10 − 4 = 6, and after two seconds the label returns to the price.
        Assert.Equal("6gc more required!", Text("Mines/Content/Mine2/Locked/Unlock/Text"));
        Run("wait 2");
        Assert.Equal("Unlock 10gc", Text("Mines/Content/Mine2/Locked/Unlock/Text"));
        Coins = 25;
        Run("click Mines/Content/Mine2/Locked/Unlock", "wait 2");
        Assert.Equal(15, Coins);
        Assert.True(Mine(2).unlocked && Find("Mines/Content/Mine2/Unlocked").activeSelf);
        Assert.False(Find("Mines/Content/Mine2/Locked/Unlock").activeInHierarchy);
        Assert.True(Mine(2).xp > 0);
    }

    [Fact]
    public void FullMineUpgradesBelowTheTownHallLevelAndDropsItsNewOre()
    {
        Start();
        Reload(12);
        // Upgrade only appears once the town hall outranks the mine.
        Assert.False(Find("Mines/Content/Mine1/Unlocked/Upgrade").activeSelf);
        Run("click Map/TownHall", "click TownHallScreen/Panel/Upgrade");
        Assert.True(Find("Mines/Content/Mine1/Unlocked/Upgrade").activeSelf);
        Coins = 10;
        Run("click Mines/Content/Mine1/Unlocked/Upgrade");
        // Upgrading spends all 10 coins and resets xp to 0.
        Assert.Equal((2, 0f, 0f), (Mine(1).level, Mine(1).xp, Coins));
        Assert.Equal("2", Text("Mines/Content/Mine1/Unlocked/Level"));
        Assert.Equal("steelGround", Find("Mines/Content/Mine1/Unlocked/Minerals").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.True(Mine(1).groundExplosionParticles.isPlaying);
        Assert.Equal(100, Mine(1).groundParticles.forceOverLifetime.y.constant);

        int coalAndSteel = Stock["Coal"] + Stock["Steel"];
        Reload(2.5);
        // The sum is checked so the assertion holds however the drops after 2.5 hours split
        // between coal and steel.
        Assert.Equal(coalAndSteel + 2, Stock["Coal"] + Stock["Steel"]);
    }

    [Fact]
    public void UpgradeCostsFollowTheLevelAndAShortfallIsShown()
    {
        Start();
        TownHall.level = 10;
        int[] costs = { 10, 15, 25, 50, 100, 150, 250, 400, 1000 };
        for (int level = 1; level <= 9; level++)
        {
            Mine(1).level = level;
            Mine(1).xp = 100;
            Coins = costs[level - 1] - 1;
            // The short wait lets the screen pick up the level and xp set directly. One coin below
            // the cost, such as 49 against level 4's 50, shows a 1gc shortfall, and the exact cost
            // then upgrades and leaves 0.
            Run("wait 0.1", "click Mines/Content/Mine1/Unlocked/Upgrade");
            Assert.Equal("1gc more required!", Text("Mines/Content/Mine1/Unlocked/Upgrade/Text"));
            Run("wait 2");
            Coins = costs[level - 1];
            Run("click Mines/Content/Mine1/Unlocked/Upgrade");
            Assert.Equal((level + 1, 0f), (Mine(1).level, Coins));
        }
    }
}
