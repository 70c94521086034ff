/*
 * Lets the player drag a potion icon with the mouse onto a mine preview and apply it on release.
 * Update does all the work each frame while lsObj is active. A press over this object starts a
 * drag, records the start position and cursor offset, and starts a rain-drop particle effect
 * tinted by loadPotionColor. While dragging, the icon follows the cursor, the scroll rect is
 * disabled, and an object under the cursor tagged IncreaseSpeedPreview shows a preview. On
 * release, potionSlot.usePotion decides whether the potion applies, and the icon snaps back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragDropPotion : MonoBehaviour
{   
    public ScrollRect minesScrollRect;
    public PotionSlot potionSlot;
    public GameObject lsObj;

    /// <summary>
    /// Position the icon returns to on release; captured in Start and again at each pickup.
    /// </summary>
    Vector3 initPos;
    /// <summary>
    /// Screen position of the icon at pickup; only its z, the depth, is reused, so the cursor is
    /// converted at the same distance from the camera.
    /// </summary>
    Vector3 screenPoint;
    /// <summary>
    /// World offset from cursor to icon at pickup, added back while dragging so the icon keeps its
    /// grab point instead of centering on the cursor.
    /// </summary>
    Vector3 offset;

    bool isColliding = false;
    bool isMouseDrag;

    GameObject previewPanel;
    ParticleSystem[] ps;
    public ParticleSystem potionRainDrops;
    Color32 potionColor;

    // Start is called before the first frame update
    void Start()
    {
        initPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        loadPotionColor();
    }

    // Update is called once per frame
    void Update()
    {
        if (!lsObj.activeSelf)
        {
            return;
        }

        // Copies the sorting order of the canvas above the scroll rect every frame, so the icon
        // draws in the same order as the mine list.
        this.GetComponent<Canvas>().sortingOrder = minesScrollRect.GetComponentInParent<Canvas>().sortingOrder;

        Vector2 worldPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // A zero-length ray returns every 2D collider under the cursor point.
            RaycastHit2D[] hit = Physics2D.RaycastAll(worldPoint, Vector2.zero);

            for (int i = 0; i < hit.Length; i++)
            {
                // A hit other than this object clears the drag flag, and break stops at this
                // object, so the flag ends true when this object is among the hits; with no hits
                // at all the flag is left as it was.
                if (hit[i].transform == gameObject.transform)
                {
                    isMouseDrag = true;

                    initPos = gameObject.transform.position;

                    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

                    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(
                        new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)
                    );

                    this.GetComponent<Canvas>().sortingLayerName = "Particles";

                    loadPotionColor();

                    // Rain drops fade from the potion color to white, and from full to zero alpha,
                    // over their lifetime.
                    var rainDropCol = potionRainDrops.colorOverLifetime;
                    Gradient grad = new Gradient();
                    grad.SetKeys(new GradientColorKey[] { new GradientColorKey(potionColor, 0.0f), new GradientColorKey(Color.white, 1.0f) },
                        new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) });
                    rainDropCol.color = grad;

                    potionRainDrops.startColor = potionColor;

                    potionRainDrops.gameObject.SetActive(true);
                    potionRainDrops.Play();

                    break;
                }
                else
                {
                    isMouseDrag = false;
                }
            }
        }

        if (isMouseDrag)
        {
            // Disabled so the drag does not scroll the mine list; re-enabled on release.
            minesScrollRect.enabled = false;

            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

            transform.position = curPosition;

            RaycastHit2D[] hit = Physics2D.RaycastAll(worldPoint, Vector2.zero, Mathf.Infinity);
            MineIncreaseSpeedPreview mine = null;

            // If no hit carries the tag, mine ends as the MineIncreaseSpeedPreview of the last
            // hit, which may be null.
            foreach (var item in hit)
            {
                if (item.transform.tag == "IncreaseSpeedPreview")
                {
                    loadPotionColor();
                    mine = item.transform.GetComponent<MineIncreaseSpeedPreview>();
                    mine.activatePreview(potionColor, potionSlot.speedText.text);
                    break;
                }
                else
                {
                    mine = item.transform.GetComponent<MineIncreaseSpeedPreview>();
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (mine != null)
                {
                    // The result of usePotion tells deactivatePreview whether the potion was
                    // applied.
                    bool doPotion = potionSlot.usePotion(potionSlot.index, mine.mineIndex);
                    mine.deactivatePreview(potionColor, doPotion);
                }

                gameObject.transform.position = initPos;
                isMouseDrag = false;

                minesScrollRect.enabled = true;

                this.GetComponent<Canvas>().sortingLayerName = "Default";
            }
        }
        else 
        {
            // Runs each frame with no drag, stopping the effect once the icon is released or was
            // never picked up.
            potionRainDrops.Stop(); 
        }
    }

    void loadPotionColor()
    {
        // Sprite names other than the three below leave the color and the pitch from the previous
        // call unchanged. For example, potion3 gives (104, 3, 192, 255) and sets the
        // SoundManager's AudioSource pitch to 3.
        switch (transform.GetComponent<Image>().sprite.name)
        {
            case "potion1":
                potionColor = new Color32(144, 239, 8, 255);
                SoundManager.instance.gameObject.GetComponent<AudioSource>().pitch = 2f;
                break;
            case "potion2":
                potionColor = new Color32(255, 0, 91, 255);
                SoundManager.instance.gameObject.GetComponent<AudioSource>().pitch = 1.5f;
                break;
            case "potion3":
                potionColor = new Color32(104, 3, 192, 255);
                SoundManager.instance.gameObject.GetComponent<AudioSource>().pitch = 3f;
                break;
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.transform.tag == "IncreaseSpeedPreview")
        {
            isColliding = true;
        }
    }
}
