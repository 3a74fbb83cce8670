using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches between two object sets and two camera setups based on the screen's height-to-width
/// ratio. The check runs every frame.
/// </summary>
public class RatioController : MonoBehaviour
{
    // Fields.
    public float toggleRatio;
    public List<GameObject> higherObjects;
    public List<GameObject> lowerObjects;

    public Camera gameplayCam;
    protected Vector3 originalPos;
    public Transform camMidPoint;
    public Transform gameTopPoint;
    public Transform topBorderPoint;
    public Transform topPoint;

    // Private Fields.
    protected int screenWidth;
    protected int screenHeight;
    protected float lastRatio;
    protected float defaultOrthoSize;
    protected float screenVertical;

    public List<ScreenAlign> forceAlign;

    // Startup.
    void Start() 
    {
        // Keep default position of cam.
        originalPos = gameplayCam.transform.position;

        // Keep default ortho size.
        defaultOrthoSize = gameplayCam.orthographicSize;

        // Where does the gameplay cam think "Top" is?
        screenVertical = gameplayCam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - gameplayCam.transform.position.y;

        ToggleRatioObjects();
    }

    void Update()
    {
        CheckRatio();
    }

    protected void CheckRatio()
    {
        // toggleRatio is compared too, so editing it at runtime reapplies the layout. lastRatio
        // holds the value last applied.
        if (Screen.width != screenWidth || Screen.height != screenHeight || toggleRatio != lastRatio)
        {
            ToggleRatioObjects();
        }
    }

    protected void ToggleRatioObjects()
    {
        lastRatio = toggleRatio;

        // What is the current width to height ratio of the screen?
        float screenRatio = (float)Screen.height / (float)Screen.width;

        // If it's higher than toggle, we meant it's rather NOT square, so a tablet/old smartphone.
        if (screenRatio >= toggleRatio)
        {
            // Show the higher, hide the lower.
            for (int i = 0; i < higherObjects.Count; i++)
            {
                higherObjects[i].SetActive(true);
            }

            for (int i = 0; i < lowerObjects.Count; i++)
            {
                lowerObjects[i].SetActive(false);
            }

            // Needs to readjust cam.
            RepositionGameCam(true);
        }
        else
        {
            // Hide the higher, show the lower stuff.
            for (int i = 0; i < higherObjects.Count; i++)
            {
                higherObjects[i].SetActive(false);
            }

            for (int i = 0; i < lowerObjects.Count; i++)
            {
                lowerObjects[i].SetActive(true);
            }

            RepositionGameCam(false);
        }

        // Stored only after the switch, so CheckRatio compares against the size just handled.
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    protected void RepositionGameCam(bool higher)
    {
        AutoResolution auto = gameplayCam.GetComponent<AutoResolution>();

        if (higher)
        {
            // Force screen apps to align again.
            for (int i = 0; i < forceAlign.Count; i++)
            {
                forceAlign[i].Align();
            }

            // The camera is reset to the values stored in Start so every pass starts from the same
            // state.
            auto.enabled = false;

            // Set cam to its default.
            gameplayCam.transform.position = originalPos;
            gameplayCam.orthographicSize = defaultOrthoSize;

            // // What is the distance between this top border and the top of the screen?
            float gameWorldSpan = topPoint.transform.localPosition.y * 2;
            float gameToScreenRatio = (topPoint.transform.position.y - topBorderPoint.transform.position.y) / gameWorldSpan;
            // If the border takes 0.2 of the span, expandedScreenRatio is 1 / 0.8 = 1.25.
            float expandedScreenRatio = 1f / (1f - gameToScreenRatio);

            // First, what is the distance between the top of the game border and the absolute top of the game?
            float gameTopDistance = gameTopPoint.localPosition.y * (expandedScreenRatio - 1);

            float distanceFromCenter = gameTopPoint.localPosition.y + gameTopDistance;
            // screenVertical is the top's height above the default camera in Start. With 5 / 4 the
            // ortho size grows by 25%.
            float percFromCenter = distanceFromCenter / screenVertical;

            gameplayCam.orthographicSize = defaultOrthoSize * percFromCenter;
            Vector3 newPos = camMidPoint.position;
            newPos.y += gameTopDistance;
            gameplayCam.transform.position = newPos;

        }
        else
        {
            // On lower screens AutoResolution is re-enabled and only the position is restored. The
            // ortho size is not reset here.
            auto.enabled = true;
            gameplayCam.transform.position = originalPos;
        }
    }
}
