// The game scene as the Unity editor would have saved it: every component of src/ that the game
// uses, the fields that the code reads, buttons wired to the methods they call, blank placeholder
// sprites and clips. Behaviours are added in the start order that the code needs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the whole game scene in code; Game.Start registers Build as the only build scene.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// This order sets the market choice indices, Coal 0 to Diamond 8. Each name also gives the
        /// field names that are filled by reflection below.
        /// </summary>
        static readonly string[] resources = { "Coal", "Steel", "Bronze", "Copper", "Titanium", "Platinum", "Silver", "Gold", "Diamond" };
        /// <summary>
        /// Holds one sprite per name within a build. Build replaces the dictionary first, so Sprite
        /// needs Build to have started.
        /// </summary>
        static Dictionary<string, Sprite> sprites;

        public static void Build()
        {
            sprites = new Dictionary<string, Sprite>();
            GameObject mainCamera = Obj("Main Camera", null);
            // The tag Unity looks for to find Camera.main.
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            GameObject managers = Obj("Managers", null);
            GameObject map = Obj("Map", null);
            GameObject factoryScreen = Obj("FactoryScreen", null);
            // The warehouse and market screens start inactive, like the screens that Screen makes;
            // buttons on the map open them.
            GameObject warehouseScreen = Obj("WarehouseScreen", null, false);
            GameObject marketScreen = Obj("MarketScreen", null, false);

            // Start order: the save manager, the factory, the resources, the potions and the market
            // before the other managers, Intro, the achievements (which need its connection), and
            // then the mines.
            EasySaveManager saves = managers.AddComponent<EasySaveManager>();
            Factory factory = factoryScreen.AddComponent<Factory>();
            ResourcesManager resourcesManager = managers.AddComponent<ResourcesManager>();
            PotionsManager potionsManager = managers.AddComponent<PotionsManager>();
            // Market sits on the map's own Market button, whose listener opens the market screen.
            Market market = Btn("Market", map, "Market", () => marketScreen.SetActive(true)).gameObject.AddComponent<Market>();
            SoundManager sound = managers.AddComponent<SoundManager>();
            // SoundManager.Play fetches this AudioSource with GetComponent, so it must be on the
            // same managers object.
            managers.AddComponent<AudioSource>();
            // Placeholder clips of one sample, one channel at 44100 Hz. SoundManager.Play finds a
            // clip only by its name, so these five names are the only sounds it can play; any
            // other name logs a warning.
            sound.clips = new[] { "EarthHit", "CoinsInCloth", "steamForgeSound", "PickupGold", "CoinsPouringShort" }
                .Select(n => AudioClip.Create(n, 1, 1, 44100, false, false)).ToArray();
            managers.AddComponent<CurrencyConverter>();
            GameManager gameManager = managers.AddComponent<GameManager>();
            ShopManager shop = managers.AddComponent<ShopManager>();
            LeaderboardManager leaderboard = managers.AddComponent<LeaderboardManager>();
            Social social = managers.AddComponent<Social>();
            ChangeScene changeScene = managers.AddComponent<ChangeScene>();
            QuitGame quitGame = managers.AddComponent<QuitGame>();
            managers.AddComponent<DataInserter>();

            foreach (string r in resources)
            {
                // "Coal" fills coalSprite with the sprite "coal" and coalGroundSprite with
                // "coalGround". A name with no such public field makes GetField return null, and
                // Build throws.
                typeof(ResourcesManager).GetField(r.ToLower() + "Sprite").SetValue(resourcesManager, Sprite(r.ToLower()));
                typeof(ResourcesManager).GetField(r.ToLower() + "GroundSprite").SetValue(resourcesManager, Sprite(r.ToLower() + "Ground"));
            }
            // These are the same instances that the potion slots below get from Sprite.
            potionsManager.potionSprite1 = Sprite("potion1");
            potionsManager.potionSprite2 = Sprite("potion2");
            potionsManager.potionSprite3 = Sprite("potion3");

            GameObject popupObject = Obj("Popup", null);
            popupObject.AddComponent<CanvasGroup>();
            PopupManager popup = popupObject.AddComponent<PopupManager>();
            // The CanvasGroup was added just above, so GetComponent finds it.
            popup.canvasGroup = popupObject.GetComponent<CanvasGroup>();
            popup.titleText = Label("Title", popupObject, "");
            popup.descriptionText = Label("Description", popupObject, "");
            popup.GCSprite = Sprite("GCSprite");
            popup.ResourceSprite = Sprite("ResourceSprite");
            popup.TreasureSprite = Sprite("TreasureSprite");
            // The popup image starts on the coin sprite, the very instance held in GCSprite.
            popup.Image = Img("Image", popupObject, popup.GCSprite);
            // No listener is added to the close button here.
            popup.closeBtn = Btn("Close", popupObject, "Close", null);
            popup.popupParticles = Particles("Particles", popupObject);

            GameObject statusObject = Obj("StatusBar", null);
            StatusBar statusBar = statusObject.AddComponent<StatusBar>();
            statusBar.gcText = Label("Coins", statusObject, "");
            // "coin" is also the buy panels' coin sprite; both use one shared instance.
            statusBar.coinImage = Img("Coin", statusObject, Sprite("coin"));

            GameObject introObject = Obj("Intro", null);
            Intro intro = introObject.AddComponent<Intro>();
            AchievementsManager achievements = managers.AddComponent<AchievementsManager>();
            intro.usernameText = Label("Greeting", introObject, "");
            // Intro's music plays from its own child, separate from the sound effects' source on
            // managers.
            intro.musicAudioSource = Obj("Music", introObject).AddComponent<AudioSource>();
            // Intro's buttons call GameManager, while the map's Logout and Quit below call
            // ChangeScene and QuitGame.
            Btn("Logout", introObject, "Log out", gameManager.loadLoginScene);
            Btn("Quit", introObject, "Quit", gameManager.quitGame);

            // The map: a canvas under which the screens open; each screen closes with its Back button.
            Canvas mapCanvas = map.AddComponent<Canvas>();
            // The map canvas sorts at 10; each mine keeps it as MapScreenCanvas.
            mapCanvas.sortingOrder = 10;
            // Screen adds a map button that opens the new screen and a Back button inside it, so
            // map buttons are created, and later placed, in this order.
            GameObject mineScreen = Screen("MineScreen", "Mines", map);
            GameObject townHallScreen = Screen("TownHallScreen", "TownHall", map);
            Btn("Factory", map, "Factory", () => factoryScreen.SetActive(true));
            Btn("Back", factoryScreen, "Back", () => factoryScreen.SetActive(false));
            Btn("Warehouse", map, "Warehouse", () => warehouseScreen.SetActive(true));
            Btn("Back", warehouseScreen, "Back", () => warehouseScreen.SetActive(false));
            Btn("Back", marketScreen, "Back", () => marketScreen.SetActive(false));
            GameObject potionShop = Screen("PotionShopScreen", "Potions", map);
            GameObject shopScreen = Screen("ShopScreen", "Shop", map);
            Btn("Achievements", map, "Achievements", achievements.showAchievements);
            Btn("Leaderboard", map, "Leaderboard", leaderboard.showLeaderboard);
            Btn("Twitter", map, "Twitter", social.shareOnTwitter);
            Btn("Facebook", map, "Facebook", social.shareOnFacebook);
            Btn("Logout", map, "Log out", changeScene.loadLoginScene);
            Btn("Quit", map, "Quit", quitGame.quitGame);
            Btn("Treasure", map, "Treasure", popup.giveCoolTreasure);
            // Each popup button passes a sprite name equal to the name of one of the popup's three
            // sprites.
            Btn("CoinsPopup", map, "Coins", () => popup.ShowPopup("Coins", "You got coins!", "GCSprite"));
            Btn("TreasurePopup", map, "Treasure", () => popup.ShowPopup("Treasure", "+10 coins!", "TreasureSprite"));
            Btn("ResourcePopup", map, "Resource", () => popup.ShowPopup("Resource", "You got coal!", "ResourceSprite"));
            // Decoration turns 45 degrees a second about z. As a child of the map, it is placed in
            // the row and gets a collider like the buttons.
            Obj("Decoration", map).AddComponent<Rotater>().RotationPerSecond = new Vector3(0, 0, 45);
            int place = 0;
            // Every map child, in creation order, goes in one row at y 1250 and x 60 + 110 ×
            // place. Market lands at 60 and Mines at 170; Decoration, the eighteenth child, lands
            // at 1930.
            foreach (Transform button in map.transform.Cast<Transform>().ToArray())
            {
                button.position = new Vector3(60 + 110 * place++, 1250, 0);
                // Each child gets a 100×50×10 box centred on its new position.
                button.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 50, 10);
            }
            GameObject cursor = Obj("VRCursor", null);
            // The cursor's collider is a trigger, and both of its sensitivities are set to 1.
            cursor.AddComponent<BoxCollider>().isTrigger = true;
            UnityEngine.UI.Extensions.VRCursor vrCursor = cursor.AddComponent<UnityEngine.UI.Extensions.VRCursor>();
            vrCursor.xSens = vrCursor.ySens = 1;

            // The mines: always running, drawn on their own canvas under the map's.
            GameObject minesObject = Obj("Mines", null);
            // The ScrollRect sits on the mines root; every DragDropPotion gets it as
            // minesScrollRect.
            Canvas minesCanvas = minesObject.AddComponent<Canvas>();
            ScrollRect minesScroll = minesObject.AddComponent<ScrollRect>();
            GameObject mineList = Obj("Content", minesObject);
            // Five mines in a column at x 360: Mine1 at y 1100, then 900, 700 and 500, and Mine5
            // at 300.
            for (int i = 0; i < 5; i++)
            {
                GameObject o = Obj("Mine" + (i + 1), mineList);
                o.transform.position = new Vector3(360, 1100 - 200 * i, 0);
                Mine mine = o.AddComponent<Mine>();
                mine.index = i;
                // The locked part shows, while the unlocked part and everything built under it
                // (miner, texts, fill area) start hidden.
                mine.lockedMine = Obj("Locked", o);
                mine.unlockedMine = Obj("Unlocked", o, false);
                mine.miner = Obj("Miner", mine.unlockedMine);
                mine.miner.AddComponent<Animator>();
                mine.minerLM = Obj("MinerLM", mine.unlockedMine);
                mine.minerLM.AddComponent<Animator>();
                mine.minerLMCanvas = mine.minerLM.AddComponent<Canvas>();
                mine.mineralsImage = Img("Minerals", mine.unlockedMine, Sprite("coalGround"));
                mine.xpText = Label("Xp", mine.unlockedMine, "0 / 100%");
                mine.levelText = Label("Level", mine.unlockedMine, "1");
                mine.speedText = Label("Speed", mine.unlockedMine, "x1");
                mine.resourceDropTimerText = Label("Timer", mine.unlockedMine, "");
                mine.unlockButton = Btn("Unlock", mine.lockedMine, "Unlock 10gc", mine.unlockMine);
                // The unlock and upgrade buttons both start hidden.
                mine.unlockButton.gameObject.SetActive(false);
                mine.upgradeButton = Btn("Upgrade", mine.unlockedMine, "Upgrade", mine.upgradeMine);
                mine.upgradeButton.gameObject.SetActive(false);
                mine.groundParticles = Particles("Ground", o);
                // A Renderer is added beside the Ground particles and kept as
                // groundParticlesRenderer.
                mine.groundParticlesRenderer = mine.groundParticles.gameObject.AddComponent<Renderer>();
                mine.groundExplosionParticles = Particles("Explosion", o);
                // Every mine's lsObj is the same mine screen.
                mine.lsObj = mineScreen;
                mine.fillArea = Obj("FillArea", mine.unlockedMine);
                mine.fillAreaCanvas = mine.fillArea.AddComponent<Canvas>();
                mine.MineScreenCanvas = minesCanvas;
                mine.MapScreenCanvas = mapCanvas;

                mine.speedPreviewPanel = Obj("SpeedPreview", o);
                // Each mine's speed preview panel is tagged and gets a 300×150 collider centred on
                // the mine.
                mine.speedPreviewPanel.tag = "IncreaseSpeedPreview";
                mine.speedPreviewPanel.AddComponent<BoxCollider2D>().size = new Vector2(300, 150);
                mine.speedPreviewPanelCanvas = mine.speedPreviewPanel.AddComponent<Canvas>();
                MineIncreaseSpeedPreview preview = mine.speedPreviewPanel.AddComponent<MineIncreaseSpeedPreview>();
                preview.parentMine = mine;
                // The preview content starts hidden; the explosion particles sit on the panel,
                // outside it.
                preview.preview = Obj("Preview", mine.speedPreviewPanel, false);
                preview.speedText = Label("Speed", preview.preview, "");
                preview.belowTtitlePotionCloud = Particles("Cloud", preview.preview);
                preview.PotionParticleExplosion = Particles("Explosion", mine.speedPreviewPanel);
            }

            // The mine screen: potion slots whose potions are dragged onto the mines.
            GameObject slots = Obj("Potions", mineScreen);
            // One inactive rain-drop system on the mine screen is shared by all six potions.
            ParticleSystem rainDrops = Particles("RainDrops", mineScreen);
            rainDrops.gameObject.SetActive(false);
            // Sprites by slot: slots 1 and 2 get potion2, 3 and 4 get potion1, 5 and 6 get
            // potion3.
            string[] potionSprites = { "potion2", "potion2", "potion1", "potion1", "potion3", "potion3" };
            for (int i = 0; i < 6; i++)
            {
                GameObject o = Obj("Slot" + (i + 1), slots);
                // Slots sit in a row at y 100, from x 100 to 650 in steps of 110.
                o.transform.position = new Vector3(100 + 110 * i, 100, 0);
                PotionSlot slot = o.AddComponent<PotionSlot>();
                slot.index = i;
                GameObject potion = Obj("Potion", o);
                // Layer 8 is registered as "Potion" by Game.Start.
                potion.layer = 8;
                slot.potionImage = potion.AddComponent<Image>();
                slot.potionImage.sprite = Sprite(potionSprites[i]);
                potion.AddComponent<Canvas>();
                // The 80×80 collider is on the potion object that DragDropPotion sits on.
                potion.AddComponent<BoxCollider2D>().size = new Vector2(80, 80);
                DragDropPotion drag = potion.AddComponent<DragDropPotion>();
                drag.potionSlot = slot;
                drag.lsObj = mineScreen;
                drag.minesScrollRect = minesScroll;
                drag.potionRainDrops = rainDrops;
                // slot.preview is the draggable potion object itself.
                slot.preview = potion;
                slot.speedText = Label("Speed", o, "");
                slot.daysText = Label("Days", o, "");
                slot.timeLeftText = Label("TimeLeft", o, "");
                // The time-left label starts hidden.
                slot.timeLeftText.gameObject.SetActive(false);
                slot.amountText = Label("Amount", o, "");
            }

            // The town hall: its upgrade panel closes and opens again over the screen.
            GameObject panel = Obj("Panel", townHallScreen);
            TownHall townHall = panel.AddComponent<TownHall>();
            townHall.levelText = Label("Level", panel, "");
            // Upgrade calls upgradeTownhall. Close inside the panel and Open on the screen both
            // call toggleUpgradePanel.
            townHall.upgradebutton = Btn("Upgrade", panel, "Upgrade", townHall.upgradeTownhall);
            Btn("Close", panel, "Close", townHall.toggleUpgradePanel);
            Btn("Open", townHallScreen, "Town hall", townHall.toggleUpgradePanel);

            // The factory: level, upgrade, the three recipes of the chosen tier and the nine tiers.
            factory.WarehouseScene = warehouseScreen;
            // WarehouseScene and FactoryScene hold the screen objects, not scenes.
            factory.FactoryScene = factoryScreen;
            factory.trophyLevel1 = Sprite("trophyLevel1");
            factory.trophyLevel2 = Sprite("trophyLevel2");
            factory.trophyLevel3 = Sprite("trophyLevel3");
            factory.trophyLevel30 = Sprite("trophyLevel30");
            factory.levelText = Label("Level", factoryScreen, "");
            factory.trophyImage = Img("Trophy", factoryScreen, factory.trophyLevel1);
            // The label "Upgrade\nFactory" contains a line break, which show prints as \n.
            factory.btn = Btn("Upgrade", factoryScreen, "Upgrade\nFactory", () => factory.upgradeFactory());
            // This is the first Text under the button, the label that Btn created.
            factory.buttonText = factory.btn.GetComponentInChildren<Text>();
            Text[] costs = new Text[3];
            Button[] makes = new Button[3];
            for (int c = 0; c < 3; c++)
            {
                // A copy is taken on each pass. Otherwise every lambda would capture the one loop
                // variable c, and every Make button would pass 3.
                int costType = c;
                costs[c] = Label("Recipe" + c, factoryScreen, "");
                // Each Make button is a child of its recipe text.
                makes[c] = Btn("Make", costs[c].gameObject, "Make", () => factory.manufactureTrophy(costType));
            }
            factory.costText0 = costs[0];
            factory.costText1 = costs[1];
            factory.costText2 = costs[2];
            factory.manufactureButton0 = makes[0];
            factory.manufactureButton1 = makes[1];
            factory.manufactureButton2 = makes[2];
            factory.factoryParticles = Particles("Particles", factoryScreen);
            factory.factoryTrophyPanels = Obj("Trophies", factoryScreen);
            // Nine tiers, index 0 to 8, all given the factory's four trophy sprites.
            for (int i = 0; i < 9; i++)
            {
                GameObject o = Obj("Trophy" + (i + 1), factory.factoryTrophyPanels);
                TrophySelectPanel tier = o.AddComponent<TrophySelectPanel>();
                tier.index = i;
                tier.factory = factory;
                tier.trophySprite1 = factory.trophyLevel1;
                tier.trophySprite2 = factory.trophyLevel2;
                tier.trophySprite3 = factory.trophyLevel3;
                tier.trophySprite4 = factory.trophyLevel30;
                tier.lvlText = Label("Level", o, "");
                tier.lockedTrophy = Obj("Locked", o);
                tier.unlockedTrophy = Obj("Unlocked", o);
                // The tier image starts with no sprite, and its Select button has no listener
                // here.
                tier.trophyImage = Img("Image", tier.unlockedTrophy, null);
                tier.btn = Btn("Select", tier.unlockedTrophy, "Select", null);
            }

            // The warehouse: stock per resource and the nine trophy slots.
            warehouseScreen.AddComponent<Warehouse>();
            // The Titanium label goes to aluminumCapacity; every other label goes to its
            // lower-case name plus "Capacity", e.g. coalCapacity. A missing field throws, as with
            // the sprites.
            StatsPanel stats = warehouseScreen.AddComponent<StatsPanel>();
            GameObject stock = Obj("Stock", warehouseScreen);
            foreach (string r in resources)
                typeof(StatsPanel).GetField((r == "Titanium" ? "aluminum" : r.ToLower()) + "Capacity").SetValue(stats, Label(r, stock, ""));
            // One particle object is shared by all nine sell slots.
            GameObject warehouseParticles = Particles("Particles", warehouseScreen).gameObject;
            factory.warehouseTrophyPanels = Obj("Trophies", warehouseScreen);
            for (int i = 0; i < 9; i++)
            {
                GameObject o = Obj("Slot" + (i + 1), factory.warehouseTrophyPanels);
                TrophySellPanel sell = o.AddComponent<TrophySellPanel>();
                sell.index = i;
                sell.trophyImage = Img("Image", o, null);
                sell.lvlText = Label("Level", o, "");
                sell.sellButton = Btn("Sell", o, "Sell", null);
                sell.sellPriceText = Label("Price", sell.sellButton.gameObject, "");
                sell.GCParticles = warehouseParticles;
                // resetPanel runs during Build, once the slot's fields are set and before any
                // frame.
                sell.resetPanel();
            }

            // The potion shop.
            GameObject shopParticles = Particles("Particles", potionShop).gameObject;
            // ParticleAttraction is added with no Target set.
            shopParticles.AddComponent<ParticleAttraction>();
            GameObject potionPanels = Obj("Potions", potionShop);
            for (int i = 0; i < 6; i++)
            {
                GameObject o = Obj("Potion" + (i + 1), potionPanels);
                BuyPotionPanel buy = o.AddComponent<BuyPotionPanel>();
                buy.index = i;
                buy.potionImage = Img("Image", o, null);
                buy.costText = Label("Cost", o, "");
                buy.amountText = Label("Amount", o, "");
                buy.gcImage = Img("Coin", o, Sprite("coin"));
                buy.btn = Btn("Buy", o, "Buy", null);
                // All six buy panels share the shop's particle object.
                buy.potionShopGCParticles = shopParticles;
            }

            // The coin shop.
            foreach (string id in new[] { "goldrush_20gc", "goldrush_30gc", "goldrush_50gc", "goldrush_105gc" })
                Btn(id, shopScreen, id, () => shop.BuyProduct(id));
            // Each coin-shop button above passes its own id, since a foreach variable is fresh on
            // each pass.
            Btn("Restore", shopScreen, "Restore", shop.RestorePurchase);

            // The market: opens on the map's Market button, which Market hides from guests.
            marketScreen.AddComponent<LoadSoldListings>();
            GameObject choices = Obj("Resources", marketScreen);
            foreach (string r in resources)
            {
                GameObject o = Obj(r, choices);
                SelectResourcePanel choice = o.AddComponent<SelectResourcePanel>();
                // The index is read just after the child is added, so Coal gets 0 and Diamond 8.
                choice.index = choices.transform.childCount - 1;
                // The Button sits on the panel object itself, with no label and no listener.
                choice.btn = o.AddComponent<Button>();
                choice.resourceImage = Img("Image", o, null);
                choice.resourceText = Label("Name", o, "");
            }
            market.resourceSellPanels = Obj("Sell", marketScreen);
            // Four sell panels for 10, 50, 100 and 1000, given indices 0 to 3 by the same
            // childCount reading.
            foreach (int amount in new[] { 10, 50, 100, 1000 })
            {
                GameObject o = Obj("Sell" + amount, market.resourceSellPanels);
                ResourceSellPanel sell = o.AddComponent<ResourceSellPanel>();
                sell.index = market.resourceSellPanels.transform.childCount - 1;
                sell.resourceImage = Img("Image", o, Sprite("coal"));
                sell.sellAmount = Label("Amount", o, "");
                // This is the price InputField, which the "type" command can fill.
                sell.priceInputField = Obj("Price", o).AddComponent<InputField>();
                sell.sellBtn = Btn("Sell", o, "Sell", null);
            }
            market.resourceBuyPanels = Obj("Buy", marketScreen);
            // One DataLoader on the Buy container is given to each of the four listings as dl.
            DataLoader dataLoader = market.resourceBuyPanels.AddComponent<DataLoader>();
            GameObject marketParticles = Particles("Particles", marketScreen).gameObject;
            for (int i = 0; i < 4; i++)
            {
                GameObject o = Obj("Listing" + (i + 1), market.resourceBuyPanels);
                ResourceBuyPanel buy = o.AddComponent<ResourceBuyPanel>();
                buy.index = i;
                buy.dl = dataLoader;
                buy.resourceImage = Img("Image", o, Sprite("coal"));
                // Every listing starts with this text.
                buy.listingText = Label("Text", o, "Listing not available!");
                buy.buyBtn = Btn("Buy", o, "Buy", null);
                buy.marketGCParticles = marketParticles;
            }

            // Chained assignment: all three fields hold the same mine screen. The next two lines
            // do the same for the warehouse and factory screens.
            saves.minesScreen = saves.MineScreen = saves.lsObj = mineScreen;
            saves.warehouseScreen = saves.WarehouseScreen = warehouseScreen;
            saves.factoryScreen = saves.FactoryScreen = factoryScreen;
            // townhall is the panel that holds TownHall, not the town hall screen.
            saves.townhall = panel;
            saves.MapScreen = map;
            saves.MarketScreen = marketScreen;
            saves.PotionsScreen = potionShop;
        }

        /// <summary>
        /// The object is parented first and then set to localPosition zero, so a child starts at
        /// its parent's position; SetActive comes last.
        /// </summary>
        static GameObject Obj(string name, GameObject parent, bool active = true)
        {
            GameObject o = new GameObject(name);
            if (parent != null)
            {
                o.transform.parent = parent.transform;
                o.transform.localPosition = Vector3.zero;
            }
            o.SetActive(active);
            return o;
        }

        // A screen with its map button that opens it and its Back button that closes it.
        static GameObject Screen(string name, string button, GameObject map)
        {
            // Each screen has no parent and starts inactive.
            GameObject screen = Obj(name, null, false);
            Btn(button, map, button, () => screen.SetActive(true));
            Btn("Back", screen, "Back", () => screen.SetActive(false));
            return screen;
        }

        /// <summary>
        /// A sprite is created once per name in the current dictionary, so repeated names share one
        /// instance.
        /// </summary>
        static Sprite Sprite(string name)
        {
            if (!sprites.ContainsKey(name)) sprites[name] = new Sprite { name = name };
            return sprites[name];
        }

        static Text Label(string name, GameObject parent, string text)
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Img(string name, GameObject parent, Sprite sprite)
        {
            Image image = Obj(name, parent).AddComponent<Image>();
            image.sprite = sprite;
            return image;
        }

        /// <summary>
        /// The label child is named "Text". A null onClick leaves the button with no listener.
        /// </summary>
        static Button Btn(string name, GameObject parent, string label, UnityAction onClick)
        {
            Button button = Obj(name, parent).AddComponent<Button>();
            Label("Text", button.gameObject, label);
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        static ParticleSystem Particles(string name, GameObject parent)
        {
            return Obj(name, parent).AddComponent<ParticleSystem>();
        }
    }
}
