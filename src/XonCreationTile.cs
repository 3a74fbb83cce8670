/*
 * Tiles of a line being drawn link to each other both ways through previous and next. When one
 * tile starts a destruction cascade, it counts down destructionDelay each unpaused frame and then
 * starts the cascade on both neighbours, so the destruction spreads along the chain in both
 * directions. When it reaches the tile with no next, the player dies. A cascade cannot start while
 * the player is super.
 */
using UnityEngine;

using TiledGame;

public class XonCreationTile : BaseTile {

    [HideInInspector]
    public XonCreationTile previous;

    [HideInInspector]
    public XonCreationTile next;

    /// <summary>
    /// Side of this tile on which the previous line tile lies; the creation visuals read it to draw
    /// the path.
    /// </summary>
    public direction previousDir;

    public direction nextDir;

    public float destructionDelay;

    public Sprite destructGroundSprite;
    public XonTileVisual.FenceSprites destructFenceSprites;

    public GameSounds.GameSound destructionCascadeSound;

    /// <summary>
    /// Set once the cascade reaches this tile and never cleared here, so the countdown keeps
    /// running on later unpaused frames.
    /// </summary>
    protected bool destructionCascading;

	void Update () {
        DestructionCascadeUpdate();
	}

    protected void DestructionCascadeUpdate()
    {
        if ((destructionCascading) && (!XonGame.game.paused))
        {
            destructionDelay -= Time.deltaTime;

            if (destructionDelay <= 0)
            {
                // After the delay runs out these calls repeat every frame, but the
                // destructionCascading guard in StartDestructionCascade makes the repeats do
                // nothing.
                if (previous != null)
                    previous.StartDestructionCascade(true);

                if (next != null)
                    next.StartDestructionCascade(true);
                else
                    XonGame.player.Death();
            }
        }
    }

    public void StartDestructionCascade(bool cascaded = false)
    {
        if ((!destructionCascading) && (!XonGame.player.isSuper))
        {
            tileRenderer.sprite = destructGroundSprite;
            ((XonCreationVisual)visuals).fenceSprites = destructFenceSprites;
            UpdateVisuals();

            destructionCascading = true;

            // Only the tile where the cascade begins plays the sound; cascaded calls from
            // neighbours stay silent.
            if ((!cascaded) && (destructionCascadeSound != null))
                destructionCascadeSound.Play();
        }
    }
}
