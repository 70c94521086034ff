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
        TownHall.level = 1;
        Warehouse.level = 1;
        Factory.trophies = new List<Trophy>();
        PaymentManager.paidForTesting = false;
        UM_GameServiceManager.instance.scores.Clear();
        EngineHost.errors.Clear();
    }

    protected static void Start(string user = null) { Game.Start(user); }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Game.Run(line));
    }

    protected static GameObject Find(string path) { return EngineHost.Find(path); }
    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    protected static float Coins { get { return ResourcesManager.instance.gameCoins; } set { ResourcesManager.instance.gameCoins = value; } }
    protected static Dictionary<string, int> Stock { get { return ResourcesManager.instance.Resources; } }
}
