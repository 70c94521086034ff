/*
 * Tests buying speed potions and applying them to mines. A potion is applied by dragging it from a
 * mine-screen slot onto a mine's speed preview, either step by step with EngineHost's mouse calls
 * or with the drag command, and its effect lasts 72 hours of game time. Slot and shop numbers
 * start at 1, while PotionsManager.potions starts at 0.
 */
using UnityEngine;
using Xunit;

public class PotionTests : GameTest
{
    [Fact]
    public void BuyingAPotionCostsCoinsAndAShortfallShowsOnThePrice()
    {
        Start();
        Run("click Map/Potions", "click PotionShopScreen/Potions/Potion2/Buy");
        // Potion 2 costs 2 of the starting 20 coins.
        Assert.Equal((1, 18f), (PotionsManager.potions[1].amount, Coins));
        Assert.Equal("Amount: 1", Text("PotionShopScreen/Potions/Potion2/Amount"));
        Coins = 1;
        Run("click PotionShopScreen/Potions/Potion4/Buy");
        // With 1 coin, potion 4's cost label shows the 4 still needed and returns to 5 after two
        // seconds.
        Assert.Equal(("4", 0), (Text("PotionShopScreen/Potions/Potion4/Cost"), PotionsManager.potions[3].amount));
        Run("wait 2");
        Assert.Equal("5", Text("PotionShopScreen/Potions/Potion4/Cost"));
    }

    [Fact]
    public void PotionDraggedOntoAMineSpeedsItUpOncePerMine()
    {
        Start();
        Run("click Map/Mines");
        EngineHost.MoveMouse(Find("MineScreen/Potions/Slot1/Potion").transform.position);
        // Pressing, moving and releasing separately lets the preview be checked while the potion
        // is still held.
        EngineHost.PressMouse();
        Run("wait 0.1");
        EngineHost.MoveMouse(Find("Mines/Content/Mine1/SpeedPreview").transform.position);
        Run("wait 0.2");
        Assert.True(Find("Mines/Content/Mine1/SpeedPreview/Preview").activeSelf);
        Assert.Equal("x2", Text("Mines/Content/Mine1/SpeedPreview/Preview/Speed"));
        EngineHost.ReleaseMouse();
        Run("wait 0.1", "wait 0.1");
        Assert.Equal(("x2", 2 * 0.002315f), (Text("Mines/Content/Mine1/Unlocked/Speed"), Mine(1).xpPerSec));
        Assert.Equal(new Color32(255, 0, 91, 255), (Color32)Mine(1).speedText.color);
        // The potion doubles xp gain and colours the speed text but leaves the miner animation at
        // normal speed, and the dragged potion snaps back to its slot.
        Assert.Equal(1f, Mine(1).minerLM.GetComponent<Animator>().speed);
        Assert.Equal(("Amount: 0", "72 Hours left!"), (Text("MineScreen/Potions/Slot1/Amount"), Text("MineScreen/Potions/Slot1/TimeLeft")));
        Assert.Equal(Find("MineScreen/Potions/Slot1").transform.position.y, Find("MineScreen/Potions/Slot1/Potion").transform.position.y);

        PotionsManager.potions[2].amount = 1;
        Run("drag MineScreen/Potions/Slot3/Potion Mines/Content/Mine1/SpeedPreview");
        // A second potion on an already boosted mine is refused: it stays in stock and the speed
        // stays x2.
        Assert.Equal((1, "x2"), (PotionsManager.potions[2].amount, Text("Mines/Content/Mine1/Unlocked/Speed")));
    }

    [Fact]
    public void ExpiredPotionPutsTheMineBackToNormalSpeed()
    {
        Start();
        Run("click Map/Mines", "drag MineScreen/Potions/Slot1/Potion Mines/Content/Mine1/SpeedPreview");
        Reload(71);
        Run("click Map/Mines");
        Assert.Equal(("x2", "1 Hours left!"), (Text("Mines/Content/Mine1/Unlocked/Speed"), Text("MineScreen/Potions/Slot1/TimeLeft")));
        Reload(1);
        Run("click Map/Mines");
        // After 71 + 1 = 72 hours the boost ends, giving the base rate, no user, and the potion
        // shown in its slot again.
        Assert.Equal(("x1", 0.002315f, -1), (Text("Mines/Content/Mine1/Unlocked/Speed"), Mine(1).xpPerSec, PotionsManager.potions[0].usedBy));
        Assert.True(Find("MineScreen/Potions/Slot1/Potion").activeSelf);
    }
}
