/*
 * Powerup that starts super mode on the player for its duration, flashes the screen, then destroys
 * itself after the shared pickup handling.
 */
using UnityEngine;

public class XonP_SuperMode : XonPowerup {

    public float duration;
    public Color pickUpFlash;

    public override void PickedUp()
    {
        base.PickedUp();

        XonGame.player.StartSuperMode(duration);

        XonGame.powerupEffects.StartFlash(pickUpFlash);

        //remove self
        Destroy(gameObject);
    }
}
