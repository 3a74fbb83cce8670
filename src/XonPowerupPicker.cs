/*
 * Sits on the collecting object: any 2D trigger contact with an object that carries a powerup
 * calls that powerup's PickedUp.
 */
using UnityEngine;

public class XonPowerupPicker : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
    {
        XonPowerup powerup = other.gameObject.GetComponent<XonPowerup>();

        if (powerup != null)
            powerup.PickedUp();
    }
}
