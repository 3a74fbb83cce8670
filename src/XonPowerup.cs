/*
 * Base collectible. On pickup it adds a score popup, plays its sound and shows its notification.
 * While the game is in progress and unpaused, its lifetime counts down, it blinks during the last
 * three seconds, and it destroys itself when the time runs out.
 */
using UnityEngine;

public class XonPowerup : MonoBehaviour {

    public int score;
    public GameSounds.GameSound pickupSound;

    public Sprite notificationSprite;
    public float notificationTime;

    public float lifeTime;
    protected float lifeTimeRemaining;

    protected SpriteRenderer powerupSprite;

    void Awake()
    {
        lifeTimeRemaining = lifeTime;

        powerupSprite = gameObject.GetComponent<SpriteRenderer>();
    }

    public virtual void PickedUp()
    {
        XonGame.scorePopups.AddScore(score, transform.position);

        if (pickupSound != null)
            pickupSound.Play();

        XonGame.powerupSpawner.powerupShower.StartShowPowerup(notificationSprite, notificationTime);
    }

    void Update()
    {
        if ((GameStuff.BaseGame.baseGame.status == GameStatus.inProgress) && (!GameStuff.BaseGame.baseGame.paused))
        {
            lifeTimeRemaining -= Time.deltaTime;

            // Thresholds run 0, 0.25 up to 2.75 s, and the first one above the remaining time sets
            // visibility, so the sprite toggles every quarter second. For example, 1.1 s left
            // matches i = 5 and hides it, while 0.9 s matches i = 4 and shows it. Above 2.75 s
            // nothing changes.
            for (int i = 0; i < 12; i++)
            {
                float f = i / 4f;

                if (lifeTimeRemaining < f)
                {
                    powerupSprite.enabled = ((i % 2) == 0);
                    break;
                }
            }

            if (lifeTimeRemaining < 0)
                Destroy(gameObject);
        }
    }
}
