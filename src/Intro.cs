using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start screen: starts the music after a delay, connects to Google Play, loads the user's save and
/// shows a greeting.
/// </summary>
public class Intro : MonoBehaviour {

	public Text usernameText;
	public AudioSource musicAudioSource;
	
	void Start()
	{
		// Music begins silent and goes to full volume after 2 seconds in startMusic.
		musicAudioSource.volume = 0f;
		StartCoroutine(startMusic());
		Screen.SetResolution(720, 1280, true);
		
        if (PlayerPrefs.HasKey("FPS"))
        {
			Application.targetFrameRate = PlayerPrefs.GetInt("FPS");
        }

		// Setting this back to 1 means the next launch signs in automatically until loadLoginScene
		// clears it.
		PlayerPrefs.SetInt("AutoLogIn", 1);
		PlayerPrefs.Save();

		// Register a callback for the Action that is performed when connection result is received.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		// Connect to Google Play Services.
		GooglePlayConnection.Instance.Connect();

		//Check if connected
		GooglePlayerTemplate player = GooglePlayManager.Instance.player;

		// Connect does not wait for a result, so this check right after it may still report not
		// connected. The result arrives through ActionConnectionResultReceived.
		if (GooglePlayConnection.CheckState())
		{
			Debug.Log("Con Suc!");
			Debug.Log("ID: " + player.playerId + " Name: " + player.name + "G.P.S");
		}

		string username = PlayerPrefs.GetString("LoginUsername");
		// With no stored login the save file is guest.sg, shared by every player who is not signed
		// in.
		if (username == string.Empty) username = "Guest";
		// Mine.Start writes its drop time into the file before any save, so a save is known by the
		// tag that saveGame writes last.
		if (ES2.Exists(username + ".sg?tag=Mines")) EasySaveManager.instance.loadGame();
		Debug.Log("LoginUsername: " + username + " savegame exist: " + ES2.Exists(username + ".sg"));
		usernameText.text = "Hi, " + username + "!";
	}

	IEnumerator startMusic()
    {
		yield return new WaitForSeconds(2f);
		musicAudioSource.volume = 1f;
		musicAudioSource.pitch = 1f;
    }

	void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if (result.IsSuccess)
		{
			Debug.Log("Connected!");
		}
		else
		{
			Debug.Log("Connection failed with code: " + result.code.ToString());
		}
	}
}
