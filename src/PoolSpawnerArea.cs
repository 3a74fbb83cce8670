using UnityEngine;

/// <summary>
/// Subclasses place objects relative to _transform, which is cached in Awake.
/// </summary>
public abstract class PoolSpawnerArea : MonoBehaviour 
{
    // these need to be implemented to set the location of the spawned thing
    public abstract void RandomizeObjectLocation(ObjectPoolObj obj);

    private void Awake()
    {
        _transform = transform;
    }

    /// cached transform of the area, used as the world position to spawn around.
    protected Transform _transform;
}
