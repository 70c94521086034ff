/*
 * Refreshes nine resource labels every frame, each showing amount over capacity in the form
 * "amount / capacity". Both values come from ResourcesManager.instance, from its Resources and
 * ResourcesCapacities lookups by string key.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour {
    /// <summary>
    /// Update writes to all nine labels each frame, so every one must be assigned.
    /// </summary>
    public Text coalCapacity;
    public Text steelCapacity;
    public Text bronzeCapacity;
    public Text copperCapacity;
    public Text aluminumCapacity;
    public Text platinumCapacity;
    public Text silverCapacity;
    public Text goldCapacity;
    public Text diamondCapacity;

    void Update () {
        // Each capacity key is the resource key followed by "Capacity". For example, Coal 120 and
        // CoalCapacity 500 give the text "120 / 500".
        coalCapacity.text = ResourcesManager.instance.Resources["Coal"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["CoalCapacity"].ToString();
        steelCapacity.text = ResourcesManager.instance.Resources["Steel"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["SteelCapacity"].ToString();
        bronzeCapacity.text = ResourcesManager.instance.Resources["Bronze"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["BronzeCapacity"].ToString();
        copperCapacity.text = ResourcesManager.instance.Resources["Copper"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["CopperCapacity"].ToString();
        // The aluminumCapacity label is filled from the Titanium and TitaniumCapacity entries.
        aluminumCapacity.text = ResourcesManager.instance.Resources["Titanium"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["TitaniumCapacity"].ToString();
        platinumCapacity.text = ResourcesManager.instance.Resources["Platinum"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["PlatinumCapacity"].ToString();
        silverCapacity.text = ResourcesManager.instance.Resources["Silver"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["SilverCapacity"].ToString();
        goldCapacity.text = ResourcesManager.instance.Resources["Gold"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["GoldCapacity"].ToString();
        diamondCapacity.text = ResourcesManager.instance.Resources["Diamond"].ToString() + " / " + ResourcesManager.instance.ResourcesCapacities["DiamondCapacity"].ToString();
    }
}
