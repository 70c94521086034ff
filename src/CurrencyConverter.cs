using UnityEngine;

public class CurrencyConverter : MonoBehaviour
{
    public static CurrencyConverter instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The amount in its plainest form, e.g. 20 gives "20" and 0.6 gives "0.6".
    /// </summary>
    public string CurrencyToString(float coins)
    {
        return coins.ToString();
    }
}
