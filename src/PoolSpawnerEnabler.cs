using UnityEngine;

/// <summary>
/// Enable and disable the spawn of level objects
/// </summary>
public class PoolSpawnerEnabler : Activators.Activator
{
    #region //Change State Methods
    /// <summary>
    /// Disables or enables the spawning.
    /// </summary>
    /// <param name="activationIndex">Activation index.</param>
    protected override void OnActivate(int activationIndex)
    {
        // 0 turns spawning off, 1 turns it on and 2 toggles it. Any other index changes nothing
        // but still completes.
        switch (activationIndex)
        {

        case 0:
            spawner.spawning = false;
            break;
        case 1:
            spawner.spawning = true;
            break;
        case 2:
            spawner.spawning = !spawner.spawning;
            break;
            
        }

        Complete();
    }

    protected override void OnComplete()
    {
    }

    protected override void OnCancel()
    {
    }

    #endregion //Change State Methods
    protected PoolSpawner spawner;
    void Awake()
    {
        // Searches this object and its children and uses the first PoolSpawner found.
        spawner = this.gameObject.GetComponentInChildren<PoolSpawner>();

    }

}
