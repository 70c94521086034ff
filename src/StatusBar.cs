using UnityEngine;
using UnityEngine.UI;

public class StatusBar : MonoBehaviour {
    public float previousGC;

    public Text gcText;

    public Image coinImage;

    public Material flashMat;

    

    // Use this for initialization
    void Start () {
        // Sets the label once at start and remembers that balance, so Update shows any later
        // change, a loaded balance of 0 included.
        gcText.text = CurrencyConverter.instance.CurrencyToString( ResourcesManager.instance.gameCoins ) + "gc";
        previousGC = ResourcesManager.instance.gameCoins;
	}
	
	// Update is called once per frame
	void Update () {
        // The string is reformatted only when the balance changes.
        if(previousGC != ResourcesManager.instance.gameCoins)
        {
            string gcText = CurrencyConverter.instance.CurrencyToString(ResourcesManager.instance.gameCoins) + "gc";
            this.gcText.text = gcText;
            previousGC = ResourcesManager.instance.gameCoins;
            
        }
       
	}
}
