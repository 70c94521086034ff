/*
 * Holds the game's resource counts, their capacities, their sprites and the coin balance in one
 * static instance that other components reach through ResourcesManager.instance. Awake fills three
 * dictionaries with the same nine resource names, and Update clamps each count to its capacity
 * every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
    public static ResourcesManager instance;
    [SerializeField]
    public Dictionary<string, int> Resources = new Dictionary<string, int>();
    [SerializeField]
    public Dictionary<string, int> ResourcesCapacities = new Dictionary<string, int>();

    /// <summary>
    /// Filled in the same order as the other two dictionaries.
    /// </summary>
    public Dictionary<string, Sprite> ResourcesSprites = new Dictionary<string, Sprite>();

    public Sprite coalSprite;
    public Sprite steelSprite;
    public Sprite bronzeSprite;
    public Sprite copperSprite;
    public Sprite titaniumSprite;
    public Sprite platinumSprite;
    public Sprite silverSprite;
    public Sprite goldSprite;
    public Sprite diamondSprite;

    public Sprite coalGroundSprite;
    public Sprite steelGroundSprite;
    public Sprite bronzeGroundSprite;
    public Sprite copperGroundSprite;
    public Sprite titaniumGroundSprite;
    public Sprite platinumGroundSprite;
    public Sprite silverGroundSprite;
    public Sprite goldGroundSprite;
    public Sprite diamondGroundSprite;

    /// <summary>
    /// A float, so coin rewards and purchases elsewhere add to it directly.
    /// </summary>
    public float gameCoins = 20;

    void Awake()
    {
        // Set in Awake so the instance exists before other components' Start methods use it.
        instance = this;
        Resources.Add("Coal", 0);
        Resources.Add("Steel", 0);
        Resources.Add("Bronze", 0);
        Resources.Add("Copper", 0);
        Resources.Add("Titanium", 0);
        Resources.Add("Platinum", 0);
        Resources.Add("Silver", 0);
        Resources.Add("Gold", 0);
        Resources.Add("Diamond", 0);

        // Every resource starts with a capacity of 100.
        ResourcesCapacities.Add("CoalCapacity", 100);
        ResourcesCapacities.Add("SteelCapacity", 100);
        ResourcesCapacities.Add("BronzeCapacity", 100);
        ResourcesCapacities.Add("CopperCapacity", 100);
        ResourcesCapacities.Add("TitaniumCapacity", 100);
        ResourcesCapacities.Add("PlatinumCapacity", 100);
        ResourcesCapacities.Add("SilverCapacity", 100);
        ResourcesCapacities.Add("GoldCapacity", 100);
        ResourcesCapacities.Add("DiamondCapacity", 100);

        // Adds the sprites assigned in the Inspector. An unassigned field is stored as null and
        // still gets its key.
        ResourcesSprites.Add("Coal", coalSprite);
        ResourcesSprites.Add("Steel", steelSprite);
        ResourcesSprites.Add("Bronze", bronzeSprite);
        ResourcesSprites.Add("Copper", copperSprite);
        ResourcesSprites.Add("Titanium", titaniumSprite);
        ResourcesSprites.Add("Platinum", platinumSprite);
        ResourcesSprites.Add("Silver", silverSprite);
        ResourcesSprites.Add("Gold", goldSprite);
        ResourcesSprites.Add("Diamond", diamondSprite);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame, any count at or above capacity is set back to the capacity, so 130 Coal with
        // a capacity of 100 becomes 100. Adding a resource needs an entry in Resources and
        // ResourcesCapacities and its own block here, because indexing a missing key throws
        // KeyNotFoundException.
        if (Resources["Coal"] >= ResourcesCapacities["CoalCapacity"])
        {
            Resources["Coal"] = ResourcesCapacities["CoalCapacity"];
        }

        if (Resources["Steel"] >= ResourcesCapacities["SteelCapacity"])
        {
            Resources["Steel"] = ResourcesCapacities["SteelCapacity"];
        }
        if (Resources["Bronze"] >= ResourcesCapacities["BronzeCapacity"])
        {
            Resources["Bronze"] = ResourcesCapacities["BronzeCapacity"];
        }
        if (Resources["Copper"] >= ResourcesCapacities["CopperCapacity"])
        {
            Resources["Copper"] = ResourcesCapacities["CopperCapacity"];
        }
        if (Resources["Titanium"] >= ResourcesCapacities["TitaniumCapacity"])
        {
            Resources["Titanium"] = ResourcesCapacities["TitaniumCapacity"];
        }
        if (Resources["Platinum"] >= ResourcesCapacities["PlatinumCapacity"])
        {
            Resources["Platinum"] = ResourcesCapacities["PlatinumCapacity"];
        }
        if (Resources["Silver"] >= ResourcesCapacities["SilverCapacity"])
        {
            Resources["Silver"] = ResourcesCapacities["SilverCapacity"];
        }
        if (Resources["Gold"] >= ResourcesCapacities["GoldCapacity"])
        {
            Resources["Gold"] = ResourcesCapacities["GoldCapacity"];
        }
        if (Resources["Diamond"] >= ResourcesCapacities["DiamondCapacity"])
        {
            Resources["Diamond"] = ResourcesCapacities["DiamondCapacity"];
        }
    }
}
