/*
 * Keeps this object on the middle of one screen edge in world space, moving it only along the axis
 * that crosses that edge. It falls back to the main camera when none is set. Align runs in Awake
 * and again in Start. After that, Update re-aligns whenever the screen size or the camera's
 * orthographic size differs from the values stored at the last alignment.
 */
using UnityEngine;

public class ScreenAlign : MonoBehaviour
{
    public Camera alignCam;
    protected int screenWidth;
    protected int screenHeight;
    protected float cameraSize;

    public AlignTo alignTo;

    protected Transform myTransform;


    public enum AlignTo
    {
        left,
        top,
        right,
        bottom
    }

    void Awake()
    {
        myTransform = transform;
        if (alignCam == null) {
            alignCam = Camera.main;
        }
        Align();
    }
    void Start()
    {
        Align();
    }


    void Update()
    {
        CheckAlign();
    }

    public void Align()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        cameraSize = alignCam.orthographicSize;

        Vector3 targetScreen = new Vector3(0, 0, 0);
        if (alignTo == AlignTo.left) {
            targetScreen.x = 0;
            // Integer division, so a height of 1001 gives row 500.
            targetScreen.y = Screen.height/2;
        } else if (alignTo == AlignTo.top) {
            targetScreen.x = Screen.width/2;
            targetScreen.y = Screen.height;
        } else if (alignTo == AlignTo.right) {
            targetScreen.x = Screen.width;
            targetScreen.y = Screen.height/2;
        } else if (alignTo == AlignTo.bottom) {
            targetScreen.x = Screen.width/2;
            targetScreen.y = 0;
        }

        Vector3 targetPoint = alignCam.ScreenToWorldPoint(targetScreen);
        // z is zeroed, so the object sits on the z = 0 plane whatever the camera depth.
        targetPoint.z = 0;
        if (alignTo == AlignTo.left || alignTo == AlignTo.right) {
            // Left and right alignment change only x and keep the object's own y; top and bottom
            // keep its x.
            targetPoint.y = myTransform.position.y;
        } else {
            targetPoint.x = myTransform.position.x;
        }
        myTransform.position = targetPoint;
    }

    protected void CheckAlign()
    {
        // The size check also catches rescaling by other code, e.g. AutoResolution acting on the
        // same camera.
        if (Screen.width != screenWidth || Screen.height != screenHeight || alignCam.orthographicSize != cameraSize) {
            Align();
        }
    }
}
