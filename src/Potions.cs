/*
 * Defines the potion type and fills a static table of six potions. There is one potion per pair of
 * speed (2, 3 or 5) and duration (3 days or 1 week). PotionSlot reads and changes this shared
 * table directly.
 */
using UnityEngine;


public struct Potion
{
    public int speed;
    public int duration;
    public int cost;
    public bool active;
    /// <summary>
    /// -1 means no mine is using the potion. Otherwise it holds an index into Mine.mines.
    /// </summary>
    public int usedBy;
    public int amount;
    public Sprite sprite;
    public Potion(int speed, int duration, int cost, Sprite sprite)
    {
        this.speed = speed;
        this.duration = duration;
        this.cost = cost;
        this.active = false;
        this.usedBy = -1;
        this.amount = 0;
        this.sprite = sprite;
    }
}
public class PotionsManager : MonoBehaviour
{

    public Sprite potionSprite1;
    public Sprite potionSprite2;
    public Sprite potionSprite3;

    //speed,duration,cost
    //3 DAYS,1 WEEK
    public static Potion[] potions = new Potion[6];

    void Awake()
    {

        // Durations are in seconds: 259200 is 3 days and 604800 is 7 days. Only the first potion
        // starts with a count of 1, and the others start at 0.
        potions[0] = new Potion(2, 259200, 1, potionSprite2);
        potions[0].amount = 1;
        potions[1] = new Potion(2, 604800, 2, potionSprite2);
        potions[2] = new Potion(3, 259200, 2, potionSprite1);
        potions[3] = new Potion(3, 604800, 5, potionSprite1);
        potions[4] = new Potion(5, 259200, 5, potionSprite3);
        potions[5] = new Potion(5, 604800, 10, potionSprite3);
    }
}
