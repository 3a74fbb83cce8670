/*
 * Powerup that slows enemies for its duration and shows a tinted screen edge and flash, then
 * destroys its own object.
 */
using UnityEngine;

public class XonP_EnemySpeed : XonPowerup {

    public float speedMult;
    public float duration;
    public Color edgeFadeColor;

    public override void PickedUp()
    {
        base.PickedUp();

        // StopFadeEdge and fadeEdgeOutTime are passed along so that the edge effect clears when
        // the slowdown ends.
        XonGame.motionMaster.SlowDownEnemies(duration, speedMult, XonGame.powerupEffects.StopFadeEdge, XonGame.powerupEffects.fadeEdgeOutTime);

        XonGame.powerupEffects.StartFadeEdge(edgeFadeColor);

        XonGame.powerupEffects.StartFlash(edgeFadeColor);

        //remove self
        Destroy(gameObject);
    }
}
