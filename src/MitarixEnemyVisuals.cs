/*
 * Drives an enemy's walk animation from a horizontal direction of -1, 0 or +1. It remembers the
 * last non-zero direction, so a dead enemy is shown facing the way it last moved. HideVisuals and
 * RevealVisuals switch the animation frame renderer and the shade renderer together.
 */
using UnityEngine;
using System.Collections.Generic;

public class MitarixEnemyVisuals : MonoBehaviour
{
    // Fields.
    public SpriteAnimator walkAnimator;
    public SpriteRenderer shadeRenderer;

    public List<Sprite> leftAnimation;
    public List<Sprite> rightAnimation;
    public List<Sprite> leftAnimationDead;
    public List<Sprite> rightAnimationDead;

    protected int currentDir;
    /// <summary>
    /// The last non-zero direction. It starts at 0, so SetShowDead before any movement plays
    /// nothing.
    /// </summary>
    protected int lastOutDir;


    // Functions.
    void Awake()
    {

    }

    public void UpdateVisuals()
    {
        // Reapplies the last facing direction. If that already equals currentDir, nothing changes.
        this.UpdateVisuals(this.lastOutDir);
    }

    public void UpdateVisuals(int dir)
    {
        // Only if changed.
        if (dir == currentDir)
        {
            // A repeated call with an unchanged direction returns early, so the animation call is
            // not repeated.
            return;
        }

        currentDir = dir;
        if (dir != 0 && dir != lastOutDir)
        {
            this.lastOutDir = dir;
        }

        // Values other than -1, 0 and +1, such as 2, update currentDir but start no animation.
        if (dir == 0)
        {
            walkAnimator.StopAnimation(0);
        }
        else if (dir == -1)
        {
            // Animate full left.

            walkAnimator.Animate(leftAnimation);
        }
        else if (dir == +1)
        {
            walkAnimator.Animate(rightAnimation);
        }
    }

    public void SetShowDead()
    {
        if (this.lastOutDir == -1)
        {
            walkAnimator.Animate(leftAnimationDead);
        }
        else if (this.lastOutDir == 1)
        {
            walkAnimator.Animate(rightAnimationDead);
        }
    }

    public void HideVisuals()
    {
        walkAnimator.frameRenderer.enabled = false;
        this.shadeRenderer.enabled = false;
    }

    public void RevealVisuals()
    {
        walkAnimator.frameRenderer.enabled = true;
        this.shadeRenderer.enabled = true;
    }
}
