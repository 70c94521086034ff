/*
 * One entry in the trophy selection list. Its position among its siblings sets the level it shows,
 * its sprite, which trophy Factory switches to on click, and whether it appears locked.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrophySelectPanel : MonoBehaviour {
    public int index;
    public Factory factory;

    public Sprite trophySprite1;
    public Sprite trophySprite2;
    public Sprite trophySprite3;
    public Sprite trophySprite4;

    public Text lvlText;

    public Image trophyImage;

    public Button btn;
    public GameObject unlockedTrophy;
    public GameObject lockedTrophy;
   

    // Use this for initialization
    void Start () {
        // The index comes from hierarchy order, so reordering the children changes which trophy
        // each entry selects.
        index = transform.GetSiblingIndex();

        // The lambda reads the index field when clicked, not when it is added.
        btn.onClick.AddListener(() => { factory.switchToTrophy(index); });
        // Index 0 shows "Level: 1".
        lvlText.text = "Level: " + (index + 1 );

        if (index == 0)
        {
            unlockTrophy();
            trophyImage.sprite = trophySprite1;
        }
        else
        {
            unlockedTrophy.SetActive(false);
            lockedTrophy.SetActive(true);
        }
        // Indices 1 to 7 cycle through sprites 2, 3, 1, 2, 3, 1, 2, and index 8 uses sprite 4.
        // Index 0 was set above, and higher indices keep the Image's current sprite.
        switch (index)
        {
            case 1:
                trophyImage.sprite = trophySprite2;
                break;
            case 2:
                trophyImage.sprite = trophySprite3;
                break;
            case 3:
                trophyImage.sprite = trophySprite1;
                break;
            case 4:
                trophyImage.sprite = trophySprite2;
                break;
            case 5:
                trophyImage.sprite = trophySprite3;
                break;
            case 6:
                trophyImage.sprite = trophySprite1;
                break;
            case 7:
                trophyImage.sprite = trophySprite2;
                break;
            case 8:
                trophyImage.sprite = trophySprite4;
                break;
            default:
                break;
        }


        // Entries below Factory.instance.level unlock; for example, level 3 unlocks indices 0 to
        // 2. Factory.instance must already be set when this Start runs.
        if (index < Factory.instance.level)
        {
            unlockTrophy();
            unlockedTrophy.SetActive(true);
            lockedTrophy.SetActive(false);
        }
    }

    public void unlockTrophy()
    {
        unlockedTrophy.SetActive(true);
        lockedTrophy.SetActive(false);
    }
}
