/*
 * Checks that quitting and pausing write the save, and that the next start or return of focus
 * restores it and credits the time away. Saves go to a file in dataFolder named after the player,
 * or Guest when no name is given.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void QuitSavesThePlayersGameAndTheNextRunLoadsIt()
    {
        Start("alice");
        Stock["Coal"] = 50;
        Run("click FactoryScreen/Recipe0/Make", "click Map/TownHall", "click TownHallScreen/Panel/Upgrade", "click FactoryScreen/Upgrade");
        Coins = 7;
        Run("click Map/Quit");
        Assert.True(EngineHost.hasQuit);
        Assert.True(File.Exists(Path.Combine(dataFolder, "alice.sg")));
        Assert.False(File.Exists(Path.Combine(dataFolder, "Guest.sg")));
        Reload(6, "alice");
        // Coins, levels and the one trophy made survive the reload, and 6 hours add 6 × 3600 ×
        // 0.002315 ≈ 50 xp, compared to 0 decimals.
        Assert.Equal((7f, 2, 2, 1), (Coins, TownHall.level, Factory.instance.level, Factory.trophies.Count));
        Assert.Equal("Sell for: 0.6gc", Text("WarehouseScreen/Trophies/Slot1/Sell/Price"));
        Assert.True(Find("FactoryScreen/Trophies/Trophy2/Unlocked").activeSelf);
        Assert.Equal(6 * 3600 * 0.002315f, Mine(1).xp, 0);
        Assert.False(Find("MineScreen").activeSelf || Find("WarehouseScreen").activeSelf);
    }

    [Fact]
    public void PauseSavesAndFocusComingBackCreditsTheTimeAwayOnce()
    {
        Start();
        Run("pause");
        Assert.True(File.Exists(Path.Combine(dataFolder, "Guest.sg")));
        float xp = Mine(1).xp;
        Run("resume", "focus on");
        Assert.Equal(xp, Mine(1).xp);
        Run("focus off", "pause");
        System.Threading.Thread.Sleep(2100);
        Run("resume", "focus on");
        // Only the roughly two seconds of real time spent paused are credited, and a focus change
        // without a pause adds nothing more.
        Assert.Equal(xp + 2 * 0.002315f, Mine(1).xp, 0.001);
        Run("focus off", "focus on");
        Assert.Equal(xp + 2 * 0.002315f, Mine(1).xp, 0.001);
    }
}
