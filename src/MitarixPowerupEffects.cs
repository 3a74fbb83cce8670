using UnityEngine;

//
//  This is a bunch-o-stuff script.
//

public class MitarixPowerupEffects : MonoBehaviour
{
    // Fields.
    public SpriteRenderer fadeEdgeEffect;
    public float fadeEdgeOutTime;
    protected float fadeEdgeOutTimer;
    protected float fadeEdgeStartAlpha;

    public SpriteRenderer flashEffect;
    public float flashTime;
    protected float flashTimer;

    public Vector2 expectedResolution;


    // The flash should keep its original canonical size relative to the screen.
    protected Vector3 originalFlashSize;


    // Awake.
    void Awake()
    {
        // Captured once, so repeated flashes scale from the same base instead of compounding.
        originalFlashSize = flashEffect.transform.localScale;
    }

    // Fade edge.
    public void StartFadeEdge(Color color)
    {
        // If the renderer is inactive (because it only fades out after picking up an item), reveal it.
        this.fadeEdgeEffect.enabled = true;
        // A fade-out still counting down would hide the new edge.
        this.fadeEdgeOutTimer = 0;

        // Set new color.
        this.fadeEdgeEffect.color = color;
        // Kept so the fade-out scales down from the chosen alpha.
        this.fadeEdgeStartAlpha = color.a;

        // Resize the fade edge depending on screen resolution.
        Vector2 multiplier = new Vector2(Screen.width / expectedResolution.x, Screen.height / expectedResolution.y);
        // Unlike the flash, the scale is set straight to the ratio, not multiplied by the original
        // size. 1280x720 against 1920x1080 gives 0.667.
        Vector3 localScale = fadeEdgeEffect.transform.localScale;
        localScale.x = multiplier.x;
        localScale.y = multiplier.y;
        fadeEdgeEffect.transform.localScale = localScale;

    }
    /// <summary>
    /// Only starts the countdown, and the edge stays visible until it ends. Calling again restarts
    /// it.
    /// </summary>
    public void StopFadeEdge()
    {
        this.fadeEdgeOutTimer = fadeEdgeOutTime;
    }

    // Flash.
    public void StartFlash(Color c)
    {
        // Edit the color. Alpha is always 1.
        c.a = 1;
        this.flashEffect.color = c;

        // If the renderer is inactive (because it only fades out after picking up an item), reveal it.
        this.flashEffect.enabled = true;

        // Start timer.
        this.flashTimer = flashTime;

        // Resize the flash depending on screen resolution.
        Vector2 multiplier = new Vector2(Screen.width / expectedResolution.x, Screen.height / expectedResolution.y);
        Vector3 localScale = flashEffect.transform.localScale;
        localScale.x = originalFlashSize.x * multiplier.x;
        localScale.y = originalFlashSize.y * multiplier.y;
        flashEffect.transform.localScale = localScale;
    }

    // Functions.
    void Update()
    {
        FadeEdgeUpdate();
        FlashUpdate();
    }

    protected void FadeEdgeUpdate()
    {
        if (this.fadeEdgeOutTimer > 0)
        {
            // Count down.
            this.fadeEdgeOutTimer -= Time.deltaTime;

            Color c = fadeEdgeEffect.color;
            // Linear fade: halfway through, alpha is half the start alpha.
            c.a = fadeEdgeStartAlpha * (fadeEdgeOutTimer / fadeEdgeOutTime);
            fadeEdgeEffect.color = c;

            // Hidden once the countdown ends. StartFadeEdge enables it again.
            if (fadeEdgeOutTimer <= 0)
            {
                // Hide renderer.
                fadeEdgeEffect.enabled = false;
            }
        }
    }

    protected void FlashUpdate()
    {
        if (this.flashTimer > 0)
        {
            // Count down.
            this.flashTimer -= Time.deltaTime;

            Color c = this.flashEffect.color;
            c.a = (this.flashTimer / this.flashTime);
            this.flashEffect.color = c;

            if (this.flashTimer <= 0)
            {
                this.flashEffect.enabled = false;
            }
        }
    }
}
