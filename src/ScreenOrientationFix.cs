/*
 * Allows auto-rotation only between the two landscape orientations, so the device flips between
 * them but never to portrait.
 */
using UnityEngine;

public class ScreenOrientationFix : MonoBehaviour
{
    // Landscape!
	void Start ()
    {
        Screen.autorotateToLandscapeLeft =         true;
        Screen.autorotateToLandscapeRight =        true;
        Screen.autorotateToPortrait =              false;
        Screen.autorotateToPortraitUpsideDown =    false;
        Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
