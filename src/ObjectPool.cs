using UnityEngine;
using System.Collections.Generic;

/// an object pool that instantiates the particles it has for as much as it needs.
public class ObjectPool : MonoBehaviour 
{
    #region // =-=-=-=-=-=-=-=-=-=-=-=-=-=-=- Inspector Properties -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\

    /// <summary>
    /// particle to use in the pool.
    /// </summary>
    public GameObject poolPrefab;

    /// <summary>
    /// a transform to parent things to for ease in the heirarchy.
    /// </summary>
    public Transform parentTo;

    /// <summary>
    /// the amount of objects this pool is allowed to make. 0 means infinite.
    /// </summary>
    public int maxPoolSize;
    #endregion // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= End Inspector Properties -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\


    // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Pool Business -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    #region // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Pool Business -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    /// <summary>
    /// the amount of objects in the pool
    /// </summary>
    public int poolSize { get { return pool == null ? 0 : pool.Count; } }

    /// <summary>
    /// returns the object at the given index, or null if the index is out of range
    /// </summary>
    public ObjectPoolObj GetObject(int i)
    {
        // Valid indices run from 0 to poolSize - 1; anything outside that range returns null
        // rather than throwing.
        if ( (i >= 0) && (i < pool.Count) )
            return pool[i];

        return null;
    }

    /// how many of this object there are active
    public int totalActiveAmount { get { return activeAmount; } }

    /// <summary>
    /// Amount of objects currently active
    /// </summary>
    protected int activeAmount;
    #endregion // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Pool Business -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\

    // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Protected Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    #region // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= Protected Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
    /// creates an object and returns the object. use the object to turn the object on.  can return null.
    public ObjectPoolObj CreatePoolObject()
    {
        // make sure list is not null
        if (pool == null)
            pool = new List<ObjectPoolObj>();

        // look for anything not used
        ObjectPoolObj ret = GetNonUsedFromPool();

        // if we find an object in our pool, use that object
        if (ret != null)
        {
            // Initialize reactivates the object and restarts its lifetime. The count goes up only
            // here and on creation, so it keeps track of active objects.
            ret.Initialize();
            ++activeAmount;
            return ret;
        }

        // otherwise, make a new one
        return CreateNewPoolObject();
    }

    
    /// pulls an old object out of the pool if it has one. can return null
    public ObjectPoolObj GetNonUsedFromPool()
    {
        // make sure list is not null
        if (pool == null)
            pool = new List<ObjectPoolObj>();

        // look for anything not used
        foreach (ObjectPoolObj obj in pool)
        {
            // if we find an object in our pool, use that object
            if (!obj.gameObject.activeSelf)
            {
                // Only objects that are themselves inactive count as free. An object that is
                // active under a disabled parent is not reused.
                return obj;
            }
        }

        // if we make it here, no old objects are available, return null
        return null;
    }

    /// create an entirely new gameobject for use
    public ObjectPoolObj CreateNewPoolObject()
    {
        // make sure list is not null
        if (pool == null)
            pool = new List<ObjectPoolObj>();

        // we did not find an objecting in our pool, so we create a new one if we are allowed to
        if ((maxPoolSize <= 0) || (pool.Count < maxPoolSize))
        {
            #region non pooled
            // Reached only when maxPoolSize <= 0 or the list is below the cap. For example, with
            // maxPoolSize 3 and all three active, the next request returns null.
            GameObject obj = (GameObject)GameObject.Instantiate(poolPrefab, Vector3.zero, Quaternion.identity);
            // A prefab without an ObjectPoolObj gets a plain one added, so any prefab can be
            // pooled.
            ObjectPoolObj pobj = obj.GetComponent<ObjectPoolObj>();
            if (pobj == null)
                pobj = obj.AddComponent<ObjectPoolObj>();
            // The home pool must be set before the object can expire or be destroyed, since both
            // report back to it.
            pobj.CreatedByPool(this);
            if (parentTo != null)
                pobj.myTransform.parent = parentTo;
            else
                pobj.myTransform.parent = transform;

            // Added once and kept in the list, so it counts toward maxPoolSize even while
            // inactive.
            pool.Add(pobj);
            pobj.Initialize();
            ++activeAmount;
            return pobj;
            #endregion
        }

        // we have made our maximum amount of objects.  don't make anymore.
        return null;
    }

    /// <summary>
    /// Returns null when the cap is hit. Position and rotation are applied only after Initialize,
    /// so Initialize still sees the old transform.
    /// </summary>
    public ObjectPoolObj CreateAndPlacePoolObject(Vector3 position, Quaternion rotation)
    {
        ObjectPoolObj temp = CreatePoolObject();
        if (temp != null)
        {
            temp.myTransform.position = position;
            temp.myTransform.rotation = rotation;
        }
        return temp;
    }

    /// <summary>
    /// Called when the object is destroyed. It only drops it from the list; activeAmount is left as
    /// it is.
    /// </summary>
    public void RemovePoolObject(ObjectPoolObj obj)
    {
        if ( (pool != null) && pool.Contains(obj) )
            pool.Remove(obj);
    }

    /// <summary>
    /// Only acts while the object is still active, so reporting the same removal twice decrements
    /// activeAmount once.
    /// </summary>
    public void PoolObjectRemoved(ObjectPoolObj obj)
    {
        if ( (pool != null) && pool.Contains(obj) && obj.gameObject.activeSelf)
        {
            --activeAmount;
            obj.gameObject.SetActive(false);
        }
    }

    /// the list of objects we use
    protected List<ObjectPoolObj> pool = null;
    #endregion // =-=-=-=-=-=-=-=-=-=-=-=-=-=-= End Protected Members -=-=-=-=-=-=-=-=-=-=-=-=-=-=-= \\
}
