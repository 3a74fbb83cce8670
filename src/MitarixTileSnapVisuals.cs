/*
 * Maps a tile movement direction to one of four sprite animations and stops the animator when
 * there is no direction. Awake loads the right-facing frames so the animator has frames before any
 * move.
 */
using UnityEngine;
using System.Collections.Generic;

using TiledGame;

public class MitarixTileSnapVisuals : TileSnapVisuals
{
    public SpriteAnimator animator;
    public List<Sprite> leftAnimation;
    public List<Sprite> rightAnimation;
    public List<Sprite> upAnimation;
    public List<Sprite> downAnimation;

    // Use this for initialization
    void Awake()
    {
        animator.frames = rightAnimation;
    }

    protected override void ChangeSpriteToDirection(direction dir)
    {
        // A value outside the five enum members matches no case and leaves the animation
        // unchanged.
        switch (dir)
        {
            case direction.none:
                animator.StopAnimation(1);
                break;

            case direction.left:
                animator.Animate(leftAnimation);
                break;

            case direction.up:
                animator.Animate(upAnimation);
                break;

            case direction.right:
                animator.Animate(rightAnimation);
                break;

            case direction.down:
                animator.Animate(downAnimation);
                break;
        }
    }
}
