/*
 * Powerup that speeds up the player by speedMult for its duration, flashes the screen and then
 * destroys its own object, after the shared pickup scoring and notice.
 */
using UnityEngine;

public class XonP_PlayerSpeed : XonPowerup {

    public float speedMult;
    public float duration;
    public Color pickUpFlash;

    public override void PickedUp () {
        base.PickedUp();

        XonGame.motionMaster.SpeedUpPlayer(duration, speedMult);

        XonGame.powerupEffects.StartFlash(pickUpFlash);

        //remove self
        Destroy(gameObject);
    }
}
