/*
 * Caches the stored login name in a static field at Start. It can quit the app, or log out by
 * clearing auto login and the stored credentials before loading scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	public static string username;
	// Use this for initialization
	void Start () {
		username = PlayerPrefs.GetString("LoginUsername");
	}
	
	public void quitGame()
    {
		Application.Quit();
    }

	public void loadLoginScene()
    {
		PlayerPrefs.SetInt("AutoLogIn", 0);
		PlayerPrefs.Save();
		PlayerPrefs.DeleteKey("LoginUsername");
		PlayerPrefs.DeleteKey("LoginPassword");
		SceneManager.LoadScene(0);
    }
}
