using UnityEngine;

public class CurrencyConverter : MonoBehaviour
{
    public static CurrencyConverter instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The amount in its plainest form, with the 7 significant digits that the engine's runtime
    /// prints a float with, e.g. 20 gives "20", 0.6 gives "0.6" and 7.6000004 gives "7.6".
    /// </summary>
    public string CurrencyToString(float coins)
    {
        return coins.ToString("G7");
    }
}
