/*
 * One slot in the trophy sale list, showing the Factory.trophies entry at its sibling index.
 * Selling credits that trophy's price, removes it from the list, and asks Factory to refresh every
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophySellPanel : MonoBehaviour {
    public int index;
    public Text lvlText;
    public Text sellPriceText;
    public Image trophyImage;
    public Button sellButton;

    public GameObject GCParticles;
    // Use this for initialization
    void Start () {
        // Slot n always shows Factory.trophies[n], so the sibling order must match the list.
        index = transform.GetSiblingIndex();
    }

    public void sellTrophy()
    {
        SoundManager.Play("PickupGold");
        // The price is read before RemoveAt. After removal, the same index points to the next
        // trophy.
        ResourcesManager.instance.gameCoins += Factory.trophies[index].sellPrice;
        resetPanel();
        Factory.trophies.RemoveAt(index);
        Factory.instance.updateSellTrophyPanels();
    }

    public void activateTrophy()
    {
        trophyImage.sprite = Factory.trophies[index].trophySprite;
        lvlText.text = "Level " + Factory.trophies[index].level;
        sellPriceText.text = "Sell for: " + Factory.trophies[index].sellPrice + "gc";
        trophyImage.gameObject.SetActive(true);
        lvlText.gameObject.SetActive(true);
        sellButton.gameObject.SetActive(true);
        // Clearing the listeners first stops repeated activateTrophy calls from stacking handlers,
        // which would sell more than once per click.
        sellButton.onClick.RemoveAllListeners();
        sellButton.onClick.AddListener(() => {
            // The coin particles are moved to the button and played before the sale runs.
            GCParticles.transform.position = sellButton.transform.position;
            GCParticles.GetComponent<ParticleSystem>().Play();
            sellTrophy(); });
    }

    public void resetPanel()
    {
        trophyImage.gameObject.SetActive(false);
        lvlText.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
    }
}
