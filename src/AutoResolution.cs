/*
 * Scales an orthographic camera so a chosen world point stays in view on any screen shape.
 * InitFixResolution records the point's offset from the camera once. FixResolution compares that
 * offset with the camera's current half-extents and multiplies the orthographic size by the ratio.
 * Update reruns the fix whenever the screen size changes. With mobileOnly set, none of this runs
 * on other platforms.
 */
using UnityEngine;

public class AutoResolution : MonoBehaviour
{
    public Camera useCamera;
    public Transform minimumPoint;
    public bool invertFix = false;
    protected float originalSize;
    protected Vector2 pointPos;

    protected float screenHorizontal;
    protected float screenVertical;
    protected float lastWidth;
    protected float lastHeight;

    public bool mobileOnly = false;

    void Start()
    {
        if (!mobileOnly || GameUtility.GetPlatform() == PlatformType.Mobile) {
            InitFixResolution();
            FixResolution();
        }
    }

    protected void InitFixResolution()
    {
        Vector2 difference = (Vector2)minimumPoint.position - (Vector2)useCamera.transform.position;
        // Absolute values make the point count the same whichever side of the camera it lies on.
        pointPos = new Vector2(Mathf.Abs(difference.x),Mathf.Abs(difference.y));
    }

    protected void FixResolution()
    {
        // Half-width in world units, measured as the right screen edge minus the camera centre.
        screenHorizontal = useCamera.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x - useCamera.transform.position.x;
        screenVertical = useCamera.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y - useCamera.transform.position.y;
        
        float changeHorizontal = pointPos.x/screenHorizontal;
        float changeVertical = pointPos.y/screenVertical;
        // A ratio above 1 means the point lies past that edge, e.g. offset 8 and half-width 4 give
        // 2, doubling the size. Max makes both edges reach the point, and Min (invertFix) makes
        // only one do so.
        if (!invertFix) {
            useCamera.orthographicSize *= Mathf.Max(changeHorizontal,changeVertical);
        } else {
            useCamera.orthographicSize *= Mathf.Min(changeHorizontal,changeVertical);
        }

        // Update compares against these to detect a resize, which is the only trigger after Start.
        lastWidth = Screen.width;
        lastHeight = Screen.height;
    }

    void Update()
    {
        if (!mobileOnly || GameUtility.GetPlatform() == PlatformType.Mobile) {
            if (Screen.width != lastWidth || Screen.height != lastHeight) {
                FixResolution();
            }
        }
    }
}
