/*
 * Notification panel that slides toward its scene-set local position while a show timer runs, and
 * otherwise toward the mirror of that position through the parent origin. It moves at moveSpeed
 * units per second.
 */
using UnityEngine;

public class XonPowerupShow : MonoBehaviour {

    protected Vector3 openLocalPos;
    protected float showTimer;
    public float moveSpeed;

    protected SpriteRenderer powerupSprite;

    void Awake()
    {
        openLocalPos = transform.localPosition;

        powerupSprite = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // The hidden target is the negated open position; for example, open at (0, 2, 0) hides at
        // (0, -2, 0).
        Vector3 destLoc = openLocalPos * -1f;

        if (showTimer > 0)
        {
            showTimer -= Time.deltaTime;

            destLoc = openLocalPos;
        }

        if (transform.localPosition != destLoc)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, destLoc, moveSpeed * Time.deltaTime);
        }
    }

    public void StartShowPowerup(Sprite notification, float time)
    {
        // A new show replaces the remaining time rather than adding to it.
        showTimer = time;

        powerupSprite.sprite = notification;
    }

    public void StopShow()
    {
        showTimer = 0;
    }
}
