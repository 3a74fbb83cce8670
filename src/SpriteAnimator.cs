using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays frames on frameRenderer one after another at frameRate, advancing with game time. Without
/// a completion callback it loops; with one it plays once and then calls it.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
    public List<Sprite> frames;
    public SpriteRenderer frameRenderer;

    /// <summary>
    /// Frames per second.
    /// </summary>
    public float frameRate = 10f;

    protected bool animating;
    public bool isAnimating
    {
        get { return animating; }
    }

    protected int frameIndex;
    protected float frameTimer;
    protected OnAnimationComplete onComplete;
    protected BaseIntDelegate onFrame;

    public void Animate(List<Sprite> frames, OnAnimationComplete onComplete = null, BaseIntDelegate onFrame = null)
    {
        this.frames = frames;
        Animate(onComplete, onFrame);
    }

    /// <summary>
    /// Starts the current frames from frame 0; onFrame hears each later frame change.
    /// </summary>
    public void Animate(OnAnimationComplete onComplete, BaseIntDelegate onFrame)
    {
        this.onComplete = onComplete;
        this.onFrame = onFrame;
        animating = true;
        frameIndex = 0;
        frameTimer = 0f;
        frameRenderer.sprite = frames[0];
    }

    /// <summary>
    /// Stops and shows the given frame of the current frames.
    /// </summary>
    public void StopAnimation(int frame)
    {
        animating = false;
        frameRenderer.sprite = frames[frame];
    }

    void Update()
    {
        if (!animating)
        {
            return;
        }

        frameTimer += Time.deltaTime;
        while (animating && frameTimer >= 1f / frameRate)
        {
            frameTimer -= 1f / frameRate;
            NextFrame();
        }
    }

    /// <summary>
    /// Playing once, the last frame stays shown for its full time before onComplete runs.
    /// </summary>
    protected void NextFrame()
    {
        frameIndex++;
        if (frameIndex >= frames.Count)
        {
            if (onComplete != null)
            {
                animating = false;
                onComplete();
                return;
            }
            frameIndex = 0;
        }

        frameRenderer.sprite = frames[frameIndex];
        if (onFrame != null)
        {
            onFrame(frameIndex);
        }
    }
}
