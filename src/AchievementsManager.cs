/*
 * Requests the player's achievement list when the component starts and logs how many arrived. It
 * also offers a public method that opens the achievements screen.
 */
using UnityEngine;
using System;

public class AchievementsManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The handler is attached before the load request so that a result raised by that request
        // reaches it.
        GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
        GooglePlayManager.Instance.LoadAchievements();
    }


    // Update is called once per frame
    void Update()
    {

    }



    private void OnAchivmentsLoaded(GooglePlayResult result)
    {
        // Detaching on the first callback means later loads, including those from
        // showAchievements, no longer reach this handler.
        GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
        if (result.isSuccess)
        {
            Debug.Log("Total Achievements:" + GooglePlayManager.Instance.Achievements.Count);
        }
    }


    public void showAchievements()
    {

        // The connection check decides only which message is logged; the load and show calls after
        // the if/else run in either state.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Debug.Log("Show Achievements");
            GooglePlayManager.Instance.LoadAchievements();
            GooglePlayManager.Instance.ShowAchievementsUI();
        }
        else
        {
            Debug.Log("Google Play Services not connected!");
        }

        GooglePlayManager.Instance.LoadAchievements();
        
        GooglePlayManager.Instance.ShowAchievementsUI();

        UM_GameServiceManager.Instance.LoadAchievementsInfo();
        UM_GameServiceManager.instance.ShowAchievementsUI();
    }

}
