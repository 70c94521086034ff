/*
 * Sends a new market listing to a server as a form post from a coroutine, then logs either the
 * request's error or the server's reply text. Nothing is returned or stored.
 */
using System.Collections;
using UnityEngine;

public class DataInserter : MonoBehaviour {

	string CreateListingUrl = "https://market.example/GOLDRUSH/insertListing.php";

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Must run through StartCoroutine; it pauses until the request finishes.
	/// </summary>
	public IEnumerator CreateListing(string username, string resource, int amount, int price)
    {
		WWWForm postform = new WWWForm();
		postform.AddField("usernamePost", username);
		postform.AddField("resourcePost", resource);
		postform.AddField("amountPost", amount);
		postform.AddField("pricePost", price);

		WWW www = new WWW(CreateListingUrl, postform);
		yield return www;

		if (www.error != null)
		{
			Debug.Log("CreateListingError: " + www.error);
			yield break;
		}
		Debug.Log(www.text);
	}
}
