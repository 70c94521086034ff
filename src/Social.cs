/*
 * Offers two public share actions, each passing the same fixed text to UM_ShareUtility.
 */
using UnityEngine;


public class Social : MonoBehaviour {

  
  public Texture2D tex;

  public void shareOnTwitter() {

    //Using the UM_ShareUtility...
    UM_ShareUtility.TwitterShare("GOLDRUSH");
   
    Debug.Log("Tweet!");
  }
    
   public void shareOnFacebook() {

    UM_ShareUtility.FacebookShare("GOLDRUSH");
  }

}
