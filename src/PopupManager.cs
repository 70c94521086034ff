/*
 * Shows and hides a single on-screen popup panel, reachable through the static Instance set in
 * Awake. The panel is hidden or shown by switching the CanvasGroup's alpha, raycast blocking and
 * interactivity together, so a hidden panel also ignores clicks. ShowPopup chooses the image, and
 * sometimes particles, a sound and a coin reward, from a sprite name. The close button calls
 * closePanel, which hides the panel again and puts back the default sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public Text titleText;
    public Text descriptionText;
    public Image Image;

    public Button closeBtn;

    public Sprite GCSprite;
    public Sprite ResourceSprite;
    public Sprite TreasureSprite;
    public ParticleSystem popupParticles;

    private Transform uiRoot;

    public static PopupManager Instance { get; set; }

    private void Awake()
    {

        Instance = this;
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;

        // Registered once in Awake, so each click of the button runs closePanel.
        closeBtn.onClick.AddListener(() =>
        {
            closePanel();
        });
    }

    public void giveCoolTreasure()
    {
        // Overwrites the coin balance with 9999 instead of adding to it.
        ResourcesManager.instance.gameCoins = 9999;
    }

    public void ShowPopup(string title, string message, string spriteName)
    {

        // An unknown spriteName matches no case, so the image keeps its current sprite and no
        // sound or reward plays, but the panel still opens.
        switch (spriteName)
        {
            case "GCSprite":
                Image.sprite = GCSprite;
                popupParticles.Play();
                SoundManager.Play("CoinsPouringShort");
                break;
            case "TreasureSprite":
                Image.sprite = TreasureSprite;
                popupParticles.Play();
                SoundManager.Play("CoinsPouringShort");
                // Only the treasure popup changes game state: every call with this name adds 10
                // coins.
                ResourcesManager.instance.gameCoins += 10;
                break;
            case "ResourceSprite":
                Image.sprite = ResourceSprite;
                break;
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;

        titleText.text = title;
        descriptionText.text = message;
    }

    public void closePanel()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
        popupParticles.Stop();
        // Resets to GCSprite, so the next popup starts from that sprite whatever the last one
        // showed.
        Image.sprite = GCSprite;
    }
}
