using UnityEngine;

/// <summary>
/// Base component for pooled objects. Subclasses extend the PoolObj hooks, because Awake, Update
/// and OnDestroy are private here.
/// </summary>
public class ObjectPoolObj : MonoBehaviour
{
    // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Public Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    #region // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Public Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    /// <summary>
    /// transform.
    /// </summary>
    public Transform myTransform { get { return _transform; } }
    
    /// <summary>
    /// lifetime of the object in seconds. 0 is never
    /// </summary>
    public float lifeTime;
    #endregion // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= End Public Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\

    // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Core Pool Functionality -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    #region // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Core Pool Functionality -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    private void Awake()
    {
        PoolObjAwaken();
    }
    protected virtual void PoolObjAwaken()
    {
        _transform = transform;
    }

    private void OnDestroy()
    {
        PoolObjDestroyed();
    }
    protected virtual void PoolObjDestroyed()
    {
        // Keeps a destroyed object out of the pool's list so it is never handed out again.
        homePool.RemovePoolObject(this);
    }

    private void Update()
    {
        PoolObjUpdate();
    }
    protected virtual void PoolObjUpdate()
    {
        // A timer at or below zero never counts down, so lifeTime 0 means the object never
        // expires.
        if( lifeTimer > 0f )
        {
            lifeTimer -= Time.deltaTime;
            // For example, lifeTime 2 at 60 frames per second expires after about 120 frames.
            if( lifeTimer <= 0f )
            {
                RemovePoolObject();
            }
        }
    }

    /// just stores who made this object
    public void CreatedByPool(ObjectPool home)
    {
        homePool = home;
    }

    /// intialize to just turn on the gameObject. any extra effects would go here
    public virtual void Initialize()
    {
        gameObject.SetActive(true);
        // The timer is reset on every reuse, not only on first creation.
        lifeTimer = lifeTime;
    }

    /// flag to be removed
    public virtual void RemovePoolObject()
    {
        // The pool must be told first: it only decrements while the object is still active, so
        // deactivating first would skip the decrement.
        homePool.PoolObjectRemoved(this);
        gameObject.SetActive(false);
    }

    //----------------------------------------//
    // variables
    //----------------------------------------//
    /// parent
    protected ObjectPool homePool;
    /// transform
    protected Transform _transform;
    /// <summary>
    /// the time left before this object dies. 
    /// </summary>
    protected float lifeTimer;
    #endregion // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= End Core Pool Functionality -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
}
