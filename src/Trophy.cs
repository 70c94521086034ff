/*
 * Serializable data for one trophy: its level, sell price, cost strings and a set of candidate
 * sprites. Setup uses its level argument to choose the active sprite and fill the Costs text.
 */
using UnityEngine;
[System.Serializable]
public class Trophy {


    public Sprite trophySprite;
    public Sprite trophyLevel1;
    public Sprite trophyLevel2;
    public Sprite trophyLevel3;
    public Sprite trophyLevel30;

    public int level;
    public float sellPrice;

    /// <summary>
    /// Setup only writes into existing slots and never allocates. Levels 2, 3, 6 and 7 need at
    /// least two slots and levels 4 and 5 need three; otherwise the write throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string[] Costs;

    public void Setup(int level, int sellprice, Sprite trophyImage )
    {
        // Levels 1 to 8 cycle through sprites 1, 2, 3, 1, 2, 3, 1, 2, and level 9 uses
        // trophyLevel30. Level 1 sets only the sprite. Out-of-range levels change nothing.
        switch (level)
        {
            case 1:
                trophySprite = trophyLevel1;
                break;
            case 2:
                trophySprite = trophyLevel2;
                Costs[0] = "100 steel";
                Costs[1] = "100 steel + 100 coal";
                break;
            case 3:
                trophySprite = trophyLevel3;
                Costs[0] = "150 bronze";
                Costs[1] = "200 bronze + 200 steel + 200 coal";
                break;
            case 4:
                trophySprite = trophyLevel1;
                Costs[0] = "200 copper + 200 steel";
                Costs[1] = "250 copper + 100 steel + 2000 coal";
                Costs[2] = "500 copper + 500 bronze";
                break;
            case 5:
                trophySprite = trophyLevel2;
                Costs[0] = "500 titanium";
                Costs[1] = "500 titanium + 500 bronze + 1000 coal";
                Costs[2] = "700 titanium + 5000 coal";
                break;
            case 6:
                trophySprite = trophyLevel3;
                Costs[0] = "500 platinum";
                Costs[1] = "300 platinum + 300 titanium";
                break;
            case 7:
                trophySprite = trophyLevel1;
                Costs[0] = "500 silver";
                Costs[1] = "450 silver + 200 platinum + 300 titanium";
                break;
            case 8:
                trophySprite = trophyLevel2;
                Costs[0] = "900 gold";
                break;
            case 9:
                trophySprite = trophyLevel30;
                Costs[0] = "1000 diamond ";
                break;
            default:
                break;
        }
    }
}
