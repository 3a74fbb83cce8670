using UnityEngine;
using System.Collections.Generic;

/// a simple poolable particle
public class PoolParticle2D : ObjectPoolObj
{
    /// <summary>
    /// The velocity at which the particles will start moving
    /// </summary>
    public Vector2 startVelocityMin;
    public Vector2 startVelocityMax;
    /// <summary>
    /// velocity passed to particle when created.
    /// </summary>
    protected Vector2 velocity;

    /// <summary>
    /// a constant acceleration to add to the initial velocity.  EG gravity. default 0
    /// </summary>
    public Vector2 constantAcceleration = Vector2.zero;

    /// the angle at which to spawn
    public float startAngleMin = 0;
    public float startAngleMax;

    /// the angular velocity at which to spawn
    public float startAngularVelocityMin = 0;
    public float startAngularVelocityMax;
    /// angular velocity of our own local angle.
    protected float angularVelocity;

    /// the scale at which to spawn
    public float startScaleMin;
    public float startScaleMax;
    /// scale is our own local scale.
    protected float scale;

    /// cached sprite renderer reference
    protected SpriteRenderer spriteRenderer;

    /// possible sprites, chosen randomly when initializing
    public List<Sprite> possibleSprites;

    /// <summary>
    /// The SpriteRenderer is looked up once and kept across every recycle of this particle.
    /// </summary>
    protected override void PoolObjAwaken()
    {
        base.PoolObjAwaken();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public override void Initialize()
    {
        // Base runs first so the object is active and its lifetime restarted before the
        // randomizing below.
        base.Initialize();
        // initialize velocity
        velocity = new Vector2(Random.Range(startVelocityMin.x, startVelocityMax.x), Random.Range(startVelocityMin.y, startVelocityMax.y));

        // initialize angular velocity
        angularVelocity = Random.Range(startAngularVelocityMin, startAngularVelocityMax);

        // set our angle
        Vector3 angle = _transform.localEulerAngles;
        // Only z is randomized, which rotates in the 2D plane; the x and y angles keep their
        // values.
        angle.z = Random.Range(startAngleMin, startAngleMax);
        _transform.localEulerAngles = angle;

        // intialize scale
        scale = Random.Range(startScaleMin, startScaleMax);
        // Uniform scale on all three axes. For example, a roll of 1.5 gives (1.5, 1.5, 1.5).
        _transform.localScale = Vector3.one * scale;

        // randomize sprite if we have any
        if (possibleSprites != null && possibleSprites.Count > 0)
            spriteRenderer.sprite = possibleSprites[Random.Range(0, possibleSprites.Count)];
    }

    protected override void PoolObjUpdate()
    {
        // The base update may expire the object, but this frame's motion is still applied after
        // it.
        base.PoolObjUpdate();

        // update velocity
        velocity += constantAcceleration * Time.deltaTime;

        // update position
        Vector3 pos = _transform.position;
        // Velocity is updated before position. For example, acceleration (0,-10) and deltaTime 0.1
        // change velocity by -1 and then move by the new velocity times 0.1. z is left alone.
        pos.x += (velocity.x * Time.deltaTime);
        pos.y += (velocity.y * Time.deltaTime);
        _transform.position = pos;

        // update angle
        Vector3 angle = _transform.localEulerAngles;
        angle.z += (angularVelocity * Time.deltaTime);
        _transform.localEulerAngles = angle;
    }
}
