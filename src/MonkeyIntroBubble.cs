/*
 * Animates its transform on each physics step with a sine pulse on scale and a sine swing on the z
 * angle. Each effect is skipped while its strength is 0 or less. The start scale is captured once,
 * and every pulse is relative to it.
 */
using UnityEngine;

public class MonkeyIntroBubble : MonoBehaviour
{
    public float scaleFrequency;
    public float scaleStrength;
    protected float scaleTime;

    public float swingFrequency;
    public float swingStrength;
    protected float angleTime;

    protected Transform myTransform;
    protected Vector3 originalScale;

    // Use this for initialization
    void Start ()
    {
        myTransform = transform;
        originalScale = myTransform.localScale;
    }
	
	void FixedUpdate ()
    {
        ScaleUpdate();
        SwingUpdate();
	}

    protected void ScaleUpdate()
    {
        if (scaleStrength > 0)
        {
            scaleTime += Time.fixedDeltaTime * scaleFrequency;

            // Sin plus 0.5 spans -0.5 to 1.5. With strength 0.2, the factor 1 + multi ranges from
            // 0.9 to 1.3, so the pulse leans toward growing.
            float multi = (Mathf.Sin(scaleTime) + 0.5f) * scaleStrength;

            myTransform.localScale = new Vector3(originalScale.x * (1 + multi), originalScale.y * (1 + multi), originalScale.z);
        }
    }

    protected void SwingUpdate()
    {
        if (swingStrength > 0)
        {
            angleTime += Time.fixedDeltaTime * swingFrequency;

            float angle = Mathf.Sin(angleTime) * swingStrength;

            myTransform.localEulerAngles = new Vector3(0, 0, angle);
        }
    }
}
