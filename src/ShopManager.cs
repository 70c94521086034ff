/*
 * Connects the shop UI to PaymentManager: BuyProduct and RestorePurchase pass requests through to
 * it. UnlockProduct grants coins for a product ID it recognizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public static string unlockLevel = "unlockLevels";
    public static string passLevel = "passLevel";

    public static ShopManager _instance;

    public static ShopManager Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new ShopManager();
            }
            return _instance;
        }
    }

    void Start()
    {
        _instance = this;
        // Initialises payments once, when this component starts.
        PaymentManager.init();
    }

    public void BuyProduct(string id)
    {
        PaymentManager.BuyItem(id);
    }

    public void RestorePurchase()
    {
        PaymentManager.OnRstorePurchase();

    }

    /// <summary>
    /// Product IDs map to coin amounts: 20, 30, 50 and 105. Any other ID adds nothing, and each ID
    /// adds its amount each time it is passed in.
    /// </summary>
    void PaymentComplete(string strID)
    {
        if(strID == "goldrush_20gc")
        {
            ResourcesManager.instance.gameCoins += 20;
        } 

        if(strID == "goldrush_30gc")
        {
            ResourcesManager.instance.gameCoins += 30;
        } 
        
        if(strID == "goldrush_50gc")
        {
            ResourcesManager.instance.gameCoins += 50;
        } 
        
        if(strID == "goldrush_105gc")
        {
            ResourcesManager.instance.gameCoins += 105;
        } 
    }

    /// <summary>
    /// Passes the identifier through to PaymentComplete, which holds the coin amounts.
    /// </summary>
    public void UnlockProduct(string productIdentifier)
    { 
        PaymentComplete(productIdentifier);
    }
    
}
