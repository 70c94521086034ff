using UnityEngine;

public class Warehouse : MonoBehaviour {
    /// <summary>
    /// Static like TownHall.level; EasySaveManager saves and loads it.
    /// </summary>
    public static int level = 1;
}
