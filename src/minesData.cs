/// <summary>
/// One mine's saved state, written and read field by field by EasySaveManager.
/// </summary>
public struct minesData
{
    public int index;
    public bool unlocked;
    public int level;
    public float xp;
    public float xpPerSec;
    public float minerAnimSpeed;
    public int speed;
    public float forceOverLifetimeY;
    public string LastTime;
}
