// Stand-in for the Google Play and Ultimate Mobile plug-ins (sign-in and game services), which
// are not rebuilt: it connects at once, keeps submitted scores in memory and logs what the real
// services would show or post.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : new()
    {
        static T _instance;
        public static T Instance { get { if (_instance == null) _instance = new T(); return _instance; } }
        public static T instance { get { return Instance; } }
    }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    public int code;
}

public class GooglePlayResult
{
    public bool isSuccess;
}

public class GooglePlayerTemplate
{
    public string playerId = "local-player";
    public string name = "Player";
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static GPConnectionState State { get; private set; }

    public static bool CheckState() { return State == GPConnectionState.STATE_CONNECTED; }

    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    public GooglePlayerTemplate player = new GooglePlayerTemplate();
    public List<string> Achievements = new List<string>();

    public void LoadAchievements()
    {
        if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult { isSuccess = GooglePlayConnection.CheckState() });
    }

    public void ShowAchievementsUI() { Debug.Log("Achievements: " + Achievements.Count); }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    /// <summary>The best score submitted to each leaderboard.</summary>
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
    }

    public void LoadLeaderboardsInfo() { }
    public void LoadAchievementsInfo() { }

    public void ShowLeaderBoardsUI()
    {
        foreach (KeyValuePair<string, long> board in scores) Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
    }

    public void ShowAchievementsUI() { Debug.Log("Achievements UI"); }
}

public static class UM_ShareUtility
{
    public static void TwitterShare(string status) { Debug.Log("Twitter post: " + status); }
    public static void FacebookShare(string message) { Debug.Log("Facebook post: " + message); }
}
