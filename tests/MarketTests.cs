/*
 * Drives the in-game market end to end against a local market server started for each test, with
 * every market URL sent to it through a redirect environment variable. The constructor picks a
 * free loopback port, starts the server there and installs the redirect. Fail then swaps in a
 * redirect that breaks one server path, and Dispose cancels the server's token. Play gives each
 * player a fresh data folder before starting the game and opening the market, so a later Play for
 * the same user loads no earlier save and sees only what the server holds.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The market, with the market stand-in started on a free port for each test.</summary>
public class MarketTests : GameTest, IDisposable
{
    readonly CancellationTokenSource server = new CancellationTokenSource();
    readonly int port;

    public MarketTests()
    {
        // Binding to port 0 lets the OS choose an unused port, which is read back and released so
        // the server can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Program.Serve(port, server.Token);
        Fail(null);
    }

    /// <summary>Posts to file (one of the server's paths) fail to connect; null makes all work.</summary>
    void Fail(string file)
    {
        // The failing mapping goes ahead of the catch-all one, is separated from it by a comma,
        // and sends that one path to port 1 on loopback.
        string failing = file == null ? "" : "https://market.example/GOLDRUSH/" + file + "=http://127.0.0.1:1/,";
        Environment.SetEnvironmentVariable("WWW_REDIRECT", failing + "https://market.example=http://127.0.0.1:" + port);
    }

    static string Post(string file, params string[] fields)
    {
        WWWForm form = new WWWForm();
        // Fields come as name, value pairs, so an odd count indexes past the end of the array.
        for (int i = 0; i < fields.Length; i += 2) form.AddField(fields[i], fields[i + 1]);
        return new WWW("https://market.example/GOLDRUSH/" + file + ".php", form).text;
    }

    public void Dispose() { server.Cancel(); }

    static void Play(string user)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
        Start(user);
        Run("click Map/Market", "wait 0.1");
    }

    [Fact]
    public void OnePlayerSellsAnotherBuysAndTheSellerIsPaidWhenTheMarketOpens()
    {
        Play("alice");
        // Alice sells 10 of her 15 coal for 5 coins, and the 10 are taken at once, leaving 5.
        Stock["Coal"] = 15;
        Run("type MarketScreen/Sell/Sell10/Price 5", "click MarketScreen/Sell/Sell10/Sell", "wait 0.1");
        Assert.Equal(("Done!", 5), (Text("MarketScreen/Sell/Sell10/Amount"), Stock["Coal"]));

        Play("bob");
        Assert.Equal("x 10 by alice for 5", Text("MarketScreen/Buy/Listing1/Text"));
        Assert.Equal("Listing not available!", Text("MarketScreen/Buy/Listing2/Text"));
        int coal = Stock["Coal"];
        Run("click MarketScreen/Buy/Listing1/Buy", "wait 0.1");
        // Bob pays 5 of his starting 20 coins and receives the 10 coal.
        Assert.Equal(("Done!", 15f, coal + 10), (Text("MarketScreen/Buy/Listing1/Text"), Coins, Stock["Coal"]));
        Run("wait 1.5");
        // Within 1.5 seconds the bought listing's button is disabled, and switching resources away
        // and back reloads a list that no longer holds it.
        Assert.False(Find("MarketScreen/Buy/Listing1/Buy").GetComponent<UnityEngine.UI.Button>().interactable);
        Run("click MarketScreen/Resources/Steel", "click MarketScreen/Resources/Coal", "wait 0.1");
        Assert.Equal("Listing not available!", Text("MarketScreen/Buy/Listing1/Text"));

        Play("alice");
        Run("wait 0.1");
        // Alice's next start collects her sale, 20 + 5 = 25, while a later start from another
        // fresh folder gets only 20, so the sale is paid once.
        Assert.Equal(25f, Coins);
        Play("alice");
        Run("wait 0.1");
        Assert.Equal(20f, Coins);
    }

    [Fact]
    public void MarketRefusesBadPricesShortStockAndShortCoins()
    {
        Play("carol");
        Run("click MarketScreen/Buy/Listing1/Buy");
        Assert.Equal(("Listing not available!", 20f), (Text("MarketScreen/Buy/Listing1/Text"), Coins));
        Run("type MarketScreen/Sell/Sell50/Price five", "click MarketScreen/Sell/Sell50/Sell");
        Assert.Equal("Invalid price!", Text("MarketScreen/Sell/Sell50/Amount"));
        // The 3-second wait lets the message clear before the next try, and the sale of 50 is then
        // refused as not enough.
        Run("wait 3", "type MarketScreen/Sell/Sell50/Price 5", "click MarketScreen/Sell/Sell50/Sell");
        Assert.Equal("not enough!", Text("MarketScreen/Sell/Sell50/Amount"));
        Run("wait 3");
        Assert.Equal("x 50", Text("MarketScreen/Sell/Sell50/Amount"));

        Run("click MarketScreen/Resources/Diamond");
        Assert.Equal("Listing not available!", Text("MarketScreen/Buy/Listing1/Text"));
        DataInserter inserter = Find("Managers").GetComponent<DataInserter>();
        inserter.StartCoroutine(inserter.CreateListing("carol", "Gold", 10, 50));
        Play("dave");
        Run("click MarketScreen/Resources/Gold", "wait 0.1");
        Assert.Equal("x 10 by carol for 50", Text("MarketScreen/Buy/Listing1/Text"));
        Run("click MarketScreen/Buy/Listing1/Buy");
        // Dave's 20 coins fall short of the price of 50, so neither coins nor gold move.
        Assert.Equal(("not enough!", 20f, 0), (Text("MarketScreen/Buy/Listing1/Text"), Coins, Stock["Gold"]));
    }

    [Fact]
    public void FailedRequestsAndBadSalesDataTakeAndPayNothing()
    {
        Play("alice");
        Stock["Coal"] = 20;
        Fail("insertListing");
        // With insertListing unreachable, the sale reports failure and keeps all 20 coal.
        Run("type MarketScreen/Sell/Sell10/Price 5", "click MarketScreen/Sell/Sell10/Sell", "wait 0.1");
        Assert.Equal(("Failed!", 20), (Text("MarketScreen/Sell/Sell10/Amount"), Stock["Coal"]));
        Fail(null);
        Run("wait 3", "click MarketScreen/Sell/Sell10/Sell");

        Play("bob");
        int coal = Stock["Coal"];
        Fail("buyListing");
        Run("click MarketScreen/Buy/Listing1/Buy", "wait 0.1");
        Assert.Equal(("Failed!", 20f, coal), (Text("MarketScreen/Buy/Listing1/Text"), Coins, Stock["Coal"]));
        Fail(null);
        Run("wait 1.5", "click MarketScreen/Buy/Listing1/Buy", "wait 0.1");
        Assert.Equal((15f, coal + 10), (Coins, Stock["Coal"]));

        Fail("removeSoldListings");
        Play("alice");
        Run("wait 0.1");
        // With removeSoldListings unreachable, alice is paid nothing for her sale.
        Assert.Equal(20f, Coins);

        Fail(null);
        // A listing priced "5gc" is inserted and bought straight through the server paths, and the
        // ID for the buy is read from bob's coal listings.
        Post("insertListing", "usernamePost", "alice", "resourcePost", "Coal", "amountPost", "10", "pricePost", "5gc");
        Post("buyListing", "idPost", DataLoader.instance.GetDataValue(Post("listingsData", "usernamePost", "bob", "resourcePost", "Coal"), "ID:"));
        Play("alice");
        Run("wait 0.1");
        Assert.Equal(20f, Coins);
    }
}
