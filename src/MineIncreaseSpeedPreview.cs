/*
 * Shows a speed-potion preview on one mine. activatePreview turns the preview on and tints its
 * cloud particles and label with the potion colour; deactivatePreview hides it and can play an
 * explosion in that colour. Contact with objects on the "Potion" layer sets isColliding, and
 * Update hides the preview on every frame where that flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineIncreaseSpeedPreview : MonoBehaviour
{
    public ParticleSystem belowTtitlePotionCloud;
    public ParticleSystem PotionParticleExplosion;
    public Text speedText;

    public GameObject preview;

    public int mineIndex;
    public Mine parentMine;

    public bool isColliding = false;
    public bool previewActive = false;

    private void Start()
    {
        // Copied once at Start, so later changes to the mine's index are not picked up.
        mineIndex = parentMine.index;
    }

    public void activatePreview(Color potionColor, string speed)
    {
        previewActive = true;
        preview.SetActive(true);
        belowTtitlePotionCloud.startColor = potionColor;
        var partCol = belowTtitlePotionCloud.colorOverLifetime;
        // Over its lifetime, each particle fades from the potion colour to white while its alpha
        // goes from 1 to 0.
        Gradient grad_ = new Gradient();
        grad_.SetKeys(new GradientColorKey[] { new GradientColorKey(potionColor, 0.0f), new GradientColorKey(Color.white, 1.0f) },
                            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) });
        partCol.color = grad_;
        speedText.color = potionColor;
        speedText.text = "x" + speed;
        belowTtitlePotionCloud.Play();
    }

    public void deactivatePreview(Color potionColor, bool showExplosion = false)
    {
        PotionParticleExplosion.startColor = potionColor;
        var partCol = PotionParticleExplosion.colorOverLifetime;
        Gradient grad_ = new Gradient();
        grad_.SetKeys(new GradientColorKey[] { new GradientColorKey(potionColor, 0.0f), new GradientColorKey(Color.white, 1.0f) },
                            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(0.0f, 1.0f) });
        partCol.color = grad_;
        speedText.color = potionColor;
        preview.SetActive(false);
        previewActive = false;
        // Without showExplosion, the preview simply disappears.
        if (showExplosion)
            PotionParticleExplosion.Play();
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.collider.gameObject.layer == LayerMask.NameToLayer("Potion"))
        {
            preview.SetActive(false);
        }
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.collider.gameObject.layer == LayerMask.NameToLayer("Potion"))
        {
            isColliding = true;
        }
    }

    private void Update()
    {
        if (!isColliding)
        {
            preview.SetActive(false);
            return;
        }
    }
}
