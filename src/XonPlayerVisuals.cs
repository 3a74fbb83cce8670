/*
 * Player sprite handling built on the tile-snap visuals. It picks walking or super frames for the
 * current heading and swaps to a death animation when the player dies. Near the end of super mode
 * it shows a flashing warning overlay, and OnAnimFrame keeps that overlay's frame in step with the
 * walking animation. A death animation that ends during a pause is held in shouldAnimComplete and
 * reported on the first unpaused frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class XonPlayerVisuals : MitarixTileSnapVisuals {

    protected XonPlayer player;

    public SpriteAnimator deathAnimation;

    public List<Sprite> leftSuperAnimation;
    public List<Sprite> rightSuperAnimation;
    public List<Sprite> upSuperAnimation;
    public List<Sprite> downSuperAnimation;

    public SpriteRenderer superGlow;

    public bool shouldAnimComplete;

    protected bool warningSuper;
    public float warningSuperFlashTime;
    protected float warningSuperTimer;
    public float warningSuperFlashFadeSpeed;

    public SpriteRenderer warningFlashSprite;

    public List<Sprite> leftSuperWarning;
    public List<Sprite> rightSuperWarning;
    public List<Sprite> upSuperWarning;
    public List<Sprite> downSuperWarning;

    protected List<Sprite> lastSuperWarning;

    void Awake()
    {
        player = gameObject.GetComponent<XonPlayer>();

        // The initial frames face right, matching the warning frame set chosen on the next line.
        animator.frames = rightAnimation;
        lastSuperWarning = rightSuperWarning;
    }

    /// <summary>
    /// Redraws even when the heading is unchanged, for example when super mode toggles;
    /// UpdateVisuals only switches animations when the heading changes.
    /// </summary>
    public void ForceUpdate()
    {
        showingDirection = motion.currentDirection;
        ChangeSpriteToDirection(showingDirection);
        superGlow.enabled = player.isSuper;
    }

    public void UpdateVisuals()
    {
        if (!player.isDead)
        {
            sprtRenderer.enabled = true;
            deathAnimation.frameRenderer.enabled = false;

            // The animation restarts only on a heading change, so calling this every frame keeps
            // the current animation playing.
            if (showingDirection != motion.currentDirection)
            {
                showingDirection = motion.currentDirection;

                ChangeSpriteToDirection(showingDirection);
            }
        }
        else
        {
            sprtRenderer.enabled = false;
            deathAnimation.frameRenderer.enabled = true;

            // Death cancels any super warning and hides its overlay.
            warningSuper = false;
            warningFlashSprite.enabled = false;

            // The isAnimating check keeps the death animation from restarting every frame while it
            // plays.
            if (!deathAnimation.isAnimating)
                deathAnimation.Animate(DeathAnimComplete, null);
        }
    }

    protected override void ChangeSpriteToDirection(direction dir)
    {
        switch (dir)
        {
            case direction.none:
                // With no heading the animator stops on frame 1, and OnAnimFrame gives the warning
                // overlay frame 1 as well.
                animator.StopAnimation(1);
                break;
            case direction.left:

                animator.Animate((player.isSuper) ? leftSuperAnimation : leftAnimation, null, OnAnimFrame);
                break;
            case direction.up:
                animator.Animate((player.isSuper) ? upSuperAnimation : upAnimation, null, OnAnimFrame);
                break;
            case direction.right:
                animator.Animate((player.isSuper) ? rightSuperAnimation : rightAnimation, null, OnAnimFrame);
                break;
            case direction.down:
                animator.Animate((player.isSuper) ? downSuperAnimation : downAnimation, null, OnAnimFrame);
                break;
        }

        // Sets the warning overlay at once to frame 1 for the new heading, so it matches the
        // freshly started frames.
        OnAnimFrame(1);
    }

    protected void DeathAnimComplete()
    {
        // While paused, completion is deferred; VisualsUpdate reports it on the first unpaused
        // frame.
        if (!XonGame.game.paused)
            player.DeathAnimComplete();
        else
            shouldAnimComplete = true;
    }

    protected override void VisualsUpdate()
    {
        base.VisualsUpdate();

        WarningFlashUpdate();

        if ((shouldAnimComplete) && (!XonGame.game.paused))
        {
            player.DeathAnimComplete();
            shouldAnimComplete = false;
        }

        // The warning stops by itself once super mode ends.
        if ((warningSuper) && (!player.isSuper))
            warningSuper = false;
    }

    public void StartSuperWarning()
    {
        warningSuper = true;
        WarningFlash();
    }

    /// <summary>
    /// Each flash shows the overlay at full alpha and restarts the countdown to the next flash.
    /// </summary>
    public void WarningFlash()
    {
        warningFlashSprite.enabled = true;

        Color warningColor = warningFlashSprite.color;

        warningColor.a = 1f;

        warningFlashSprite.color = warningColor;

        warningSuperTimer = warningSuperFlashTime;
    }

    public void OnAnimFrame(int i)
    {
        // Out-of-range frame indices are ignored. The bound is leftSuperWarning's count, so all
        // four warning lists need at least that many frames.
        if ((i >= 0) && (i < leftSuperWarning.Count))
        {
            switch (showingDirection)
            {
                case direction.none:
                    // With no heading, the warning set from the last heading is kept and frame 1
                    // is shown.
                    i = 1;
                    break;
                case direction.left:
                    lastSuperWarning = leftSuperWarning;
                    break;
                case direction.up:
                    lastSuperWarning = upSuperWarning;
                    break;
                case direction.right:
                    lastSuperWarning = rightSuperWarning;
                    break;
                case direction.down:
                    lastSuperWarning = downSuperWarning;
                    break;
            }

            warningFlashSprite.sprite = lastSuperWarning[i];
        }
    }

    protected void WarningFlashUpdate()
    {
        if (warningSuper)
        {
            // While the warning is active, a new flash fires every warningSuperFlashTime seconds.
            warningSuperTimer -= Time.deltaTime;

            if (warningSuperTimer <= 0)
            {
                WarningFlash();
            }
        }

        if (warningFlashSprite.enabled)
        {
            Color warningColor = warningFlashSprite.color;

            // Alpha drops by warningSuperFlashFadeSpeed per second, then the overlay hides; for
            // example, a speed of 4 fades a full flash in 0.25 s. A shorter flash time relights
            // the overlay before it fades out.
            warningColor.a -= Time.deltaTime * warningSuperFlashFadeSpeed;

            warningFlashSprite.color = warningColor;

            if (warningColor.a <= 0)
                warningFlashSprite.enabled = false;
        }
    }
}
