using UnityEngine;

public class MonkeyIntroSwing : MonoBehaviour
{
    public float intoPlaceSpeed;
    public float delay;

    protected Transform myTransform;

    // Use this for initialization
    void Start ()
    {
        myTransform = transform;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }

        // Moves a fraction of the remaining angle each frame, so it slows as it nears upright.
        // Lerp clamps factors above 1, which makes it snap.
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.identity, intoPlaceSpeed * Time.deltaTime);
	}
}
