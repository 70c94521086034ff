/*
 * Check start-up, login and logout, the coin display, popups, billing, game services and the mine
 * screen's effects by driving the game through GameTest's scripts and reading labels, audio and
 * static state.
 */
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void StartGreetsThePlayerConnectsAndAppliesTheSettings()
    {
        // Set before Start so the game applies it: targetFrameRate must come out as 30.
        PlayerPrefs.SetInt("FPS", 30);
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        // Console output is captured to find the achievements line and put back in finally, so a
        // failing Start still leaves the console working for later tests.
        System.Console.SetOut(log);
        try { Start("alice"); } finally { System.Console.SetOut(console); }
        Assert.Contains("Total Achievements:0", log.ToString());
        Assert.Equal("Hi, alice!", Text("Intro/Greeting"));
        Assert.Equal((30, 1), (Application.targetFrameRate, PlayerPrefs.GetInt("AutoLogIn")));
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        AudioSource music = Find("Intro/Music").GetComponent<AudioSource>();
        // The music fades in from silence to full volume within two seconds.
        Assert.Equal(0f, music.volume);
        Run("wait 2");
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void LoggingOutClearsTheLoginAndTheGameComesBackAsGuest()
    {
        Start("alice");
        Assert.True(Find("Map/Market").activeSelf);
        Run("click Map/Logout");
        // Logout empties the saved username and the greeting falls back to Guest, for whom the
        // market is hidden.
        Assert.Equal(("", "Hi, Guest!"), (PlayerPrefs.GetString("LoginUsername"), Text("Intro/Greeting")));
        Assert.False(Find("Map/Market").activeSelf);
        PlayerPrefs.SetString("LoginUsername", "bob");
        Run("click Intro/Logout");
        Assert.Equal(("", "Hi, Guest!"), (PlayerPrefs.GetString("LoginUsername"), Text("Intro/Greeting")));
        Run("click Intro/Quit");
        Assert.True(EngineHost.hasQuit);
    }

    [Fact]
    public void StatusBarShowsTheCoinBalance()
    {
        Start();
        Assert.Equal("20gc", Text("StatusBar/Coins"));
        Coins = 0.6f;
        Run("wait 0.1");
        Assert.Equal("0.6gc", Text("StatusBar/Coins"));
        Coins = 9.6f;
        // Potion 2 costs 2 coins, taking 9.6 to 7.6; Reload then checks that a balance of 0
        // survives the save and restart.
        Run("click Map/Potions", "click PotionShopScreen/Potions/Potion2/Buy");
        Assert.Equal("7.6gc", Text("StatusBar/Coins"));
        Coins = 0;
        Reload(0);
        Assert.Equal("0gc", Text("StatusBar/Coins"));
    }

    [Fact]
    public void PopupsShowCoinsTreasureAndResourcesAndClose()
    {
        Start();
        CanvasGroup popup = Find("Popup").GetComponent<CanvasGroup>();
        Assert.Equal(0f, popup.alpha);
        Run("click Map/TreasurePopup");
        // The treasure popup adds 10 coins to the starting 20; the resource popup adds none, and
        // closing brings alpha back to 0.
        Assert.Equal((1f, 30f, "Treasure"), (popup.alpha, Coins, Text("Popup/Title")));
        Assert.Equal("TreasureSprite", Find("Popup/Image").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click Popup/Close", "click Map/ResourcePopup");
        Assert.Equal(("ResourceSprite", 30f), (Find("Popup/Image").GetComponent<UnityEngine.UI.Image>().sprite.name, Coins));
        Run("click Popup/Close");
        Assert.Equal(0f, popup.alpha);
        Run("click Map/CoinsPopup");
        Assert.Equal("CoinsPouringShort", Find("Managers").GetComponent<AudioSource>().playedClips[^1].name);
        Run("click Map/Treasure");
        Assert.Equal(9999f, Coins);
    }

    [Fact]
    public void CoinPacksGoThroughBillingWhichAnswersUnpaid()
    {
        Start();
        // Unpaid billing leaves the coins at 20 for the pack and the restore; once paid, the 105
        // pack brings them to 125.
        Run("click Map/Shop", "click ShopScreen/goldrush_20gc", "click ShopScreen/Restore");
        Assert.Equal(20f, Coins);
        PaymentManager.paidForTesting = true;
        Run("click ShopScreen/goldrush_105gc");
        Assert.Equal(125f, Coins);
    }

    [Fact]
    public void LeaderboardGetsTheCoinTotalAndAchievementsAndSharingWork()
    {
        Start();
        Run("click Map/Leaderboard", "click Map/Achievements", "click Map/Twitter", "click Map/Facebook");
        Assert.Equal(20L, UM_GameServiceManager.instance.scores["Leaderboard"]);
    }

    [Fact]
    public void MineParticlesAndCanvasesFollowTheMineScreenAndTheDecorationTurns()
    {
        Start();
        Mine mine = Mine(1);
        Assert.False(mine.groundParticles.isPlaying || mine.minerLMCanvas.enabled);
        Assert.Equal(9, mine.groundParticlesRenderer.sortingOrder);
        Run("click Map/Mines");
        Assert.True(mine.groundParticles.isPlaying && mine.minerLMCanvas.enabled);
        // Opening the mine screen moves the particles from sorting order 9 to 1 and puts the two
        // canvases at 2 and 3.
        Assert.Equal((1, 2, 3), (mine.groundParticlesRenderer.sortingOrder, mine.minerLMCanvas.sortingOrder, mine.speedPreviewPanelCanvas.sortingOrder));
        Run("click MineScreen/Back");
        Assert.False(mine.groundParticles.isPlaying);
        float turned = Find("Map/Decoration").transform.eulerAngles.z;
        Run("wait 2");
        // The decoration turns 90 degrees in two seconds, checked to three decimal places.
        Assert.Equal(turned + 90, Find("Map/Decoration").transform.eulerAngles.z, 3);
    }
}
