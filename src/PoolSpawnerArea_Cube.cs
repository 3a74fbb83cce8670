/*
 * Moves a pooled object to a random point in a box, given as per-axis offsets from this area's
 * world position.
 */
using UnityEngine;

/// <summary>
/// spawns things within a specified box offset.
/// </summary>
public class PoolSpawnerArea_Cube : PoolSpawnerArea 
{
    public Vector3 minRange = Vector3.zero;
    public Vector3 maxRange;

    public override void RandomizeObjectLocation(ObjectPoolObj obj)
    {
        // Each axis is rolled on its own, so with maxRange (2,0,0) the object lands 0 to 2 units
        // along x only.
        Vector3 randomized = _transform.position;
        randomized.x += Random.Range(minRange.x, maxRange.x);
        randomized.y += Random.Range(minRange.y, maxRange.y);
        randomized.z += Random.Range(minRange.z, maxRange.z);
        obj.myTransform.position = randomized;
    }
}
