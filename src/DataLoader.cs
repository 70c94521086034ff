/*
 * Fetches market listings for the logged-in user and the resource selected in Market, splits the
 * reply into records on ';' and tells each child ResourceBuyPanel to load its listing. Start sets
 * the static instance and runs the first fetch, reloadListings fetches again, and resetListings
 * clears the child panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DataLoader : MonoBehaviour {
	public string[] minerals;

	public static DataLoader instance;

	// Use this for initialization
	void Start () {
		instance = this;
		StartCoroutine(getListings());
	}

	public void reloadListings()
    {
		
		StartCoroutine(getListings());
	}

	public void resetListings()
	{
		ResourceBuyPanel[] panels = transform.GetComponentsInChildren<ResourceBuyPanel>();
		foreach (ResourceBuyPanel panel in panels)
		{
			panel.resetPanel();
		}
	}

	public IEnumerator getListings()
    {
		WWWForm form = new WWWForm();
		string username = "";
		// With no stored login, the request still goes out with an empty username; only a warning
		// is logged.
		if (PlayerPrefs.GetString("LoginUsername") != string.Empty)
		{
			username = PlayerPrefs.GetString("LoginUsername");
		}
		else
		{
			Debug.LogWarning("Something is wrongl");
		}

		Debug.Log("Username Length: " + username.Length);

		form.AddField("usernamePost", username);
		form.AddField("resourcePost", Market.instance.selectedResource);
		WWW mineralsData = new WWW("https://market.example/GOLDRUSH/listingsData.php", form);
		yield return mineralsData;

		// On an error nothing is parsed and the panels keep what they show.
		if (mineralsData.error != null)
		{
			Debug.Log("mineralsDataError: " + mineralsData.error);
			yield break;
		}

		string mineralsDataString = mineralsData.text;
		minerals = mineralsDataString.Split(';');

		// An empty reply splits into one empty string, and this check stops before any panel
		// loads.
		if(minerals[0] == string.Empty)
        {
			Debug.Log("No minerals data!");
			yield break;
        }
        Debug.Log(GetDataValue(minerals[0], "Username:"));
		foreach (ResourceBuyPanel panel in transform.GetComponentsInChildren<ResourceBuyPanel>())
		{
			panel.loadListing();
		}
	}

	/// <summary>
	/// Returns the text after the first index key up to the next '|'. For example,
	/// "Username:bob|Price:5" with "Username:" gives "bob".
	/// </summary>
	public string GetDataValue(string data, string index)
	{
		if (data == string.Empty) return string.Empty;
		string value = data.Substring(data.IndexOf(index) + index.Length);
		if (value.Contains("|"))
		{
			value = value.Remove(value.IndexOf("|"));
		}
		return value;
	}


}
