/*
 * Drive the town hall, factory and warehouse through GameTest's click and wait scripts, then read
 * the results from labels, active flags and the coins and stock in ResourcesManager. Coins and
 * Stock are set just before a step to hit a price exactly, so each purchase ends at zero and each
 * shortfall is off by a known amount.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BuildingTests : GameTest
{
    [Fact]
    public void TownHallUpgradesByItsCostTableAndShowsAShortfall()
    {
        Start();
        Run("click Map/TownHall", "click TownHallScreen/Panel/Close");
        Assert.False(Find("TownHallScreen/Panel").activeSelf);
        Run("click TownHallScreen/Open", "click TownHallScreen/Panel/Upgrade");
        // A fresh start holds 20 coins and the first town-hall upgrade costs 10, so reaching level
        // 2 leaves 10.
        Assert.Equal((2, 10f, "Level: 2"), (TownHall.level, Coins, Text("TownHallScreen/Panel/Level")));
        Run("click TownHallScreen/Panel/Upgrade");
        // The next upgrade costs 20 against the 10 held, so the label shows the 10 missing instead
        // of the level, and goes back after a second.
        Assert.Equal("10gc more required!", Text("TownHallScreen/Panel/Level"));
        Run("wait 1");
        Assert.Equal("Level: 2", Text("TownHallScreen/Panel/Level"));

        // costs[k] is the price to leave level k+1; coins are set to exactly that, so each upgrade
        // must end at 0, and at level 10 the Upgrade button is hidden.
        int[] costs = { 10, 20, 30, 40, 50, 50, 50, 50, 100 };
        for (int level = 2; level <= 9; level++)
        {
            Coins = costs[level - 1];
            Run("click TownHallScreen/Panel/Upgrade");
            Assert.Equal((level + 1, 0f), (TownHall.level, Coins));
        }
        Assert.False(Find("TownHallScreen/Panel/Upgrade").activeSelf);
    }

    [Fact]
    public void FactoryUpgradeIsCappedByTheTownHallAndUnlocksTheNextTier()
    {
        Start();
        Run("click FactoryScreen/Upgrade");
        // With the town hall at level 1 the factory cannot pass it, so the button asks for a
        // town-hall upgrade and no coins are spent.
        Assert.Equal("Upgrade\nTownHall", Text("FactoryScreen/Upgrade/Text"));
        Run("wait 2", "click Map/TownHall", "click TownHallScreen/Panel/Upgrade", "click FactoryScreen/Upgrade");
        Assert.Equal((2, 0f, "Level: 2"), (Factory.instance.level, Coins, Text("FactoryScreen/Level")));
        Assert.True(Find("FactoryScreen/Trophies/Trophy2/Unlocked").activeSelf);
        Assert.Equal(("100 Steel", "100 Steel + 100 Coal"), (Text("FactoryScreen/Recipe0"), Text("FactoryScreen/Recipe2")));
        // Raising the town hall to 10 lifts the cap, so the next failure comes from coins: 0 held
        // against the level-2 price of 15.
        TownHall.level = 10;
        Run("wait 2", "click FactoryScreen/Upgrade");
        Assert.Equal("15gc more required!", Text("FactoryScreen/Upgrade/Text"));

        // costs[k] is the factory price to leave level k+1; after 400 coins at level 8 the factory
        // stands at 9, the Upgrade button hides and the labels show tier 9.
        int[] costs = { 10, 15, 25, 50, 100, 150, 250, 400 };
        for (int level = 2; level <= 8; level++)
        {
            Coins = costs[level - 1];
            Run("wait 2", "click FactoryScreen/Upgrade");
            Assert.Equal((level + 1, 0f), (Factory.instance.level, Coins));
            if (level == 3) Assert.Equal("250 Copper + 100 Steel + 2000 Coal", Text("FactoryScreen/Recipe1"));
        }
        Assert.False(Find("FactoryScreen/Upgrade").activeSelf);
        Assert.Equal("100 Diamond", Text("FactoryScreen/Recipe1"));
    }

    [Fact]
    public void ChoosingATierShowsItsCostLabels()
    {
        Start();
        Factory.instance.level = TownHall.level = 9;
        Factory.instance.loadFactoryPanels();
        Run("click FactoryScreen/Trophies/Trophy3/Unlocked/Select");
        Assert.Equal(("Level: 3", "150 Bronze", "200 Bronze + 200 steel + 200coal"), (Text("FactoryScreen/Level"), Text("FactoryScreen/Recipe0"), Text("FactoryScreen/Recipe2")));
        // Tier 3 has recipes only in slots 0 and 2, so the middle label hides; tier 8 has only
        // slot 1, so the outer two hide.
        Assert.False(Find("FactoryScreen/Recipe1").activeSelf);
        Run("click FactoryScreen/Trophies/Trophy4/Unlocked/Select");
        Assert.Equal("250 Copper + 100 Steel + 2000 Coal", Text("FactoryScreen/Recipe1"));
        Run("click FactoryScreen/Trophies/Trophy8/Unlocked/Select");
        Assert.Equal("900 Gold", Text("FactoryScreen/Recipe1"));
        Assert.False(Find("FactoryScreen/Recipe0").activeSelf || Find("FactoryScreen/Recipe2").activeSelf);
    }

    [Fact]
    public void ManufacturingTakesTheRecipeAndStoresTheTrophy()
    {
        Start();
        // The first tier-1 recipe costs exactly the 50 coal given, makes one trophy worth 0.6
        // coins and shows Done! in the level label for about a second.
        Stock["Coal"] = 50;
        Run("click FactoryScreen/Recipe0/Make");
        Assert.Equal((0, 1, 0.6f), (Stock["Coal"], Factory.trophies.Count, Factory.trophies[0].sellPrice));
        Assert.Equal("Done!", Text("FactoryScreen/Level"));
        Run("wait 1");
        Assert.Equal("Level: 1", Text("FactoryScreen/Level"));
        Assert.Equal("Sell for: 0.6gc", Text("WarehouseScreen/Trophies/Slot1/Sell/Price"));
        Assert.False(Find("WarehouseScreen").activeSelf);

        Run("click FactoryScreen/Recipe2/Make");
        // The third tier-1 recipe needs 100 coal and none is left, so nothing is made and the
        // label reverts after two seconds.
        Assert.Equal("Not enough resources!", Text("FactoryScreen/Recipe2"));
        Run("wait 2");
        Assert.Equal(("100 Coal", 1), (Text("FactoryScreen/Recipe2"), Factory.trophies.Count));

        // With nine trophies stored the factory refuses another and keeps the 50 coal.
        for (int i = 1; i < 9; i++) Factory.trophies.Add(new Trophy());
        Stock["Coal"] = 50;
        Run("click FactoryScreen/Recipe0/Make");
        Assert.Equal((50, 9), (Stock["Coal"], Factory.trophies.Count));
    }

    [Fact]
    public void EachRecipeTakesItsResourcesAndGivesItsPrice()
    {
        Start();
        var recipes = new (int tier, int slot, string cost, float price)[]
        {
            (1, 2, "Coal 100", 1.25f), (2, 0, "Steel 100", 2.5f), (2, 2, "Steel 100 Coal 100", 4f),
            (3, 0, "Bronze 150", 10f), (3, 2, "Bronze 200 Steel 200 Coal 200", 20f),
            (4, 0, "Copper 200 Steel 200", 40f), (4, 1, "Copper 250 Steel 100 Coal 2000", 50f),
            (4, 2, "Copper 500 Bronze 500", 100f), (5, 0, "Titanium 500", 150f),
            (5, 1, "Titanium 500 Bronze 500 Coal 1000", 180f), (5, 2, "Titanium 700 Coal 5000", 200f),
            (6, 0, "Platinum 500", 300f), (6, 2, "Platinum 300 Titanium 300", 250f),
            (7, 0, "Silver 500", 450f), (7, 2, "Silver 450 Platinum 200 Titanium 300", 620f),
            (8, 1, "Gold 900", 1000f), (9, 1, "Diamond 100", 1000f),
        };
        // Capacities go to 10000 so stocks such as 5000 coal are not cut to the warehouse limit of
        // 100.
        foreach (string key in new List<string>(ResourcesManager.instance.ResourcesCapacities.Keys))
            ResourcesManager.instance.ResourcesCapacities[key] = 10000;
        foreach (var recipe in recipes)
        {
            Factory.trophies.Clear();
            Factory.instance.selectedTrophyIndex = recipe.tier - 1;
            string[] cost = recipe.cost.Split(' ');
            // Each resource starts one short, for (5, 2, "Titanium 700 Coal 5000") Titanium 699
            // and Coal 4999, so nothing is made; one more of each must then be used up exactly.
            for (int i = 0; i < cost.Length; i += 2) Stock[cost[i]] = int.Parse(cost[i + 1]) - 1;
            Factory.instance.manufactureTrophy(recipe.slot);
            Assert.Empty(Factory.trophies);
            for (int i = 0; i < cost.Length; i += 2) Stock[cost[i]] += 1;
            Factory.instance.manufactureTrophy(recipe.slot);
            for (int i = 0; i < cost.Length; i += 2) Assert.Equal(0, Stock[cost[i]]);
            Assert.Equal((recipe.tier, recipe.price), (Factory.trophies[0].level, Factory.trophies[0].sellPrice));
        }
    }

    [Fact]
    public void SellingATrophyPaysItsPriceAndMovesLaterTrophiesUp()
    {
        Start();
        Stock["Coal"] = 50;
        Run("click FactoryScreen/Recipe0/Make", "wait 1");
        Stock["Coal"] = 100;
        Run("click FactoryScreen/Recipe2/Make", "click Map/Warehouse", "click WarehouseScreen/Trophies/Slot1/Sell");
        Assert.Equal(20.6f, Coins);
        Assert.Equal("PickupGold", Find("Managers").GetComponent<AudioSource>().playedClips[^1].name);
        // Selling slot 1 paid 0.6 on top of 20; the 1.25 trophy moves up into slot 1, and the
        // empty slot 2 hides its Sell button and price.
        Assert.Equal("Sell for: 1.25gc", Text("WarehouseScreen/Trophies/Slot1/Sell/Price"));
        Assert.False(Find("WarehouseScreen/Trophies/Slot2/Sell").activeSelf);
        Assert.False(Find("WarehouseScreen/Trophies/Slot2").GetComponent<TrophySellPanel>().sellPriceText.gameObject.activeInHierarchy);
    }

    [Fact]
    public void WarehouseShowsStockAgainstCapacityAndHoldsStockToIt()
    {
        Start();
        // Coal at 150 shows as 100 / 100, held to the capacity of 100, while 40 titanium stays
        // below it.
        Stock["Coal"] = 150;
        Stock["Titanium"] = 40;
        Run("click Map/Warehouse");
        Assert.Equal(("100 / 100", "40 / 100"), (Text("WarehouseScreen/Stock/Coal"), Text("WarehouseScreen/Stock/Titanium")));
    }
}
