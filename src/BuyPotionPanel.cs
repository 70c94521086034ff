/*
 * Drives one shop panel that sells a potion. The panel's position among its siblings picks which
 * entry of PotionsManager.potions it shows and sells. A purchase spends coins from
 * ResourcesManager, increments the shared potion amount and plays a coin effect. A shortfall shows
 * the missing amount in red for two seconds while the button is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyPotionPanel : MonoBehaviour {

    public int index; //panel index in the Lobby
    public Potion potion;
    public Image potionImage;
    public Text costText;
    public Text amountText;
    public Image gcImage;
    public Button btn;
    public GameObject potionShopGCParticles;

	// Use this for initialization
	void Start ()
    {
        // Sibling order is the mapping: the third child panel reads potions[2], so reordering
        // children changes which potion a panel sells.
        index = transform.GetSiblingIndex();
        potion = PotionsManager.potions[index];
        btn.onClick.AddListener(() => buyPotion(index));
        costText.text = potion.cost.ToString();
        amountText.text = potion.amount.ToString();
        potionImage.sprite = potion.sprite;
        costText.color = Color.white;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Rewritten every frame from the shared list, so amount changes made by other panels or
        // code show up here too.
        amountText.text = "Amount: " + PotionsManager.potions[index].amount;
	}

    public void buyPotion(int index)
    {
        potion = PotionsManager.potions[index];

        if (potion.cost <= ResourcesManager.instance.gameCoins)
        {
            PotionsManager.potions[index].amount++;
            ResourcesManager.instance.gameCoins -= potion.cost;
            potionShopGCParticles.GetComponent<ParticleSystem>().Play();
            potionShopGCParticles.GetComponent<ParticleAttraction>().Target = gcImage.transform;

            // Audio
            SoundManager.Play("CoinsInCloth");
        }
        else
        {
            // Example: a cost of 50 with 30 coins shows 20. The int cast drops any fraction of the
            // coin count.
            StartCoroutine(displayRequiredGold(Mathf.Abs((int)ResourcesManager.instance.gameCoins - potion.cost)));
        }
    }

    public IEnumerator displayRequiredGold(int gc)
    {
        // Disabling the button stops a second click from starting another coroutine, which would
        // save red as the previous color.
        btn.interactable = false;
        Color previousColor = costText.color;
        costText.color = Color.red;
        costText.text = gc.ToString();
        yield return new WaitForSeconds(2);
        costText.color = previousColor;
        costText.text = potion.cost.ToString();
        btn.interactable = true;
    }

    /// <summary>
    /// Deactivating the panel stops a running coroutine, so this restores the white cost text and
    /// the button it may have left red or disabled.
    /// </summary>
    public void OnEnable()
    {
        //refresh the panel after it's shown
        costText.color = Color.white;
        costText.text = potion.cost.ToString();
        btn.interactable = true;
    }
}
