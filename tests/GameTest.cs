using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene in a data folder of its own. Statics outlive scenes, as in
/// Unity, so the ones a run carries are put back to a first start's values.
/// </summary>
public abstract class GameTest
{
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataFolder);
        ResetStatics();
        EngineHost.errors.Clear();
    }

    static void ResetStatics()
    {
        TownHall.level = 1;
        Warehouse.level = 1;
        Factory.trophies = new List<Trophy>();
        PaymentManager.paidForTesting = false;
        UM_GameServiceManager.instance.scores.Clear();
        typeof(GooglePlayConnection).GetProperty("State").SetValue(null, GPConnectionState.STATE_DISCONNECTED);
    }

    protected static void Start(string user = null) { Game.Start(user); }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Game.Run(line));
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>
    /// Quits (which saves), moves every time the save holds back by hoursAway, as if the player
    /// had been away that long, and starts the game again as a new process would.
    /// </summary>
    protected static void Reload(double hoursAway, string user = null)
    {
        Run("quit");
        string file = (user ?? "Guest") + ".sg?tag=";
        long away = TimeSpan.FromHours(hoursAway).Ticks;
        minesData[] mines = ES2.LoadArray<minesData>(file + "Mines");
        for (int i = 0; i < mines.Length; i++) mines[i].LastTime = (long.Parse(mines[i].LastTime) - away).ToString();
        ES2.Save(mines, file + "Mines");
        for (int i = 0; i < 6; i++)
        {
            if (i < 5 && ES2.Exists(file + "LastResourceDropMine" + i)) ES2.Save(ES2.Load<long>(file + "LastResourceDropMine" + i) - away, file + "LastResourceDropMine" + i);
            if (ES2.Exists(file + "lastPotionUse" + i)) ES2.Save((long.Parse(ES2.Load<string>(file + "lastPotionUse" + i)) - away).ToString(), file + "lastPotionUse" + i);
        }
        ResetStatics();
        Start(user);
        Run("wait 0.1");
    }

    protected static Mine Mine(int number) { return Find("Mines/Content/Mine" + number).GetComponent<Mine>(); }
    protected static GameObject Find(string path) { return EngineHost.Find(path); }
    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    protected static float Coins { get { return ResourcesManager.instance.gameCoins; } set { ResourcesManager.instance.gameCoins = value; } }
    protected static Dictionary<string, int> Stock { get { return ResourcesManager.instance.Resources; } }
}
