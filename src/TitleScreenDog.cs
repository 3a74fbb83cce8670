using UnityEngine;

public class TitleScreenDog : MonoBehaviour
{
    public float constantRotate;

	// Update is called once per frame
	void Update ()
    {
        // Degrees per second around Z. Negative values turn the other way.
        transform.Rotate(0, 0, Time.deltaTime * constantRotate);
	}
}
