/*
 * Logs the player out by turning off auto login, deleting the stored credentials, then loading
 * scene index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

     
    public void loadLoginScene()
    {
        PlayerPrefs.SetInt("AutoLogIn", 0);
        PlayerPrefs.Save();
        PlayerPrefs.DeleteKey("LoginUsername");
        PlayerPrefs.DeleteKey("LoginPassword");

        SceneManager.LoadScene(0);
    }
}
