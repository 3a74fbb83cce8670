using UnityEngine;

public class Cloud : MonoBehaviour 
{
    public Transform endPoint; // don't put these in the same coordinate
    public float distMult = 1.0f;
    public float minScale;
    public float maxScale;
    public float minSpeed;
    public float maxSpeed;
    protected float useSpeed;

    public Transform destroyPoint;

    protected Transform myTransform;
    void Start()
    {
        myTransform = transform; // since we'll be using this a lot, eh

        // Scale is uniform on all axes, picked once per cloud between minScale and maxScale.
        myTransform.localScale = Vector3.one * Random.Range( minScale, maxScale );
        // distMult is set by the spawner before Start runs, so a spawned cloud's speed already
        // includes its height factor.
        useSpeed = Random.Range( minSpeed, maxSpeed ) * distMult;
    }
    void Update()
    {
        Vector3 pos = myTransform.position;
        pos.x += useSpeed * Time.deltaTime;
        myTransform.position = pos;

        // Despawn compares endPoint, not the cloud's own position, so endPoint should trail the
        // cloud to let it fully leave view.
        if (endPoint.position.x > destroyPoint.position.x) // maxPos
            Destroy(gameObject); // we're done
    }
    
}
