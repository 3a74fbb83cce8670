using UnityEngine;

/// <summary>
/// spawns things at a steady rate, optionally within an area.
/// </summary>
public class PoolSpawner : ObjectPool 
{
    //----------------------------------------//
    // public members
    //----------------------------------------//

    /// <summary>
    /// the amount of objects this pool is able to make per second
    /// </summary>
    public float spawnRate;

    /// <summary>
    /// the bool to test for disabling the spawn over time.
    /// </summary>
    public bool spawning = false;

    //----------------------------------------//
    // inspector only business
    //----------------------------------------//
    /// <summary>
    /// the area to spawn in, optional (defaults to an area on the spawner's own object)
    /// </summary>
    public PoolSpawnerArea area = null;

    private void Awake()
    {
        SpawnerAwake();
    }
    protected void SpawnerAwake()
    {
        // The timer counts in spawns. Starting at 1 delays the first spawn by 1/spawnRate seconds,
        // e.g. 0.25s at spawnRate 4.
        spawnTimer = 1f;
        if (area == null)
            area = gameObject.GetComponent<PoolSpawnerArea>();
    }

    private void Update()
    {
        SpawnerUpdate();
    }
    protected void SpawnerUpdate()
    {
        // update the spawning
        if (spawning)
        {
            spawnTimer -= Time.deltaTime * spawnRate;
            // A while loop lets one frame spawn several objects. For example, spawnRate 100 at
            // deltaTime 0.05 gives 5 spawns, with any fraction carried to the next frame.
            while (spawnTimer <= 0f)
            {
                ++spawnTimer;
                // The timer is consumed even when the pool is capped and Spawn creates nothing.
                Spawn();
            }
        }
    }

    //----------------------------------------//
    // helpers
    //----------------------------------------//
    /// spawn a thing
    protected void Spawn()
    {
        // Placed after Initialize, overriding wherever the object was left.
        ObjectPoolObj o = CreatePoolObject();

        // if we have an area, set its location.
        if (area != null && o != null) area.RandomizeObjectLocation(o);
    }

    //----------------------------------------//
    // member variables
    //----------------------------------------//
    /// <summary>
    /// timer for spawning
    /// </summary>
    protected float spawnTimer;
}
