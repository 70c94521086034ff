/*
 * When connected to Google Play, showLeaderboard submits the player's coin count as a long score,
 * loads leaderboard info and opens the leaderboard UI. Otherwise it does nothing.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void showLeaderboard()
    {
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.instance.SubmitScore("Leaderboard", (long)ResourcesManager.instance.gameCoins);
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.instance.LoadLeaderboardsInfo();
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
			Debug.Log("Show Leaderboard");
		}
    }

	// Update is called once per frame
	void Update () {
		
	}
}
