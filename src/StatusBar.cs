using UnityEngine;
using UnityEngine.UI;

public class StatusBar : MonoBehaviour {
    public float previousGC;

    public Text gcText;

    public Image coinImage;

    public Material flashMat;

    

    // Use this for initialization
    void Start () {
        // Sets the label once at start, because Update skips a balance equal to previousGC, which
        // starts at 0.
        gcText.text = CurrencyConverter.instance.CurrencyToString( ResourcesManager.instance.gameCoins ) + "gc";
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
