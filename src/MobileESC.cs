using UnityEngine;

// Finally force the mobile game for the samples to quit on Escape button press.
public class MobileESC : MonoBehaviour 
{
	void Update ()
    {
        // On mobile the Android back button arrives as Escape. On other platforms it is ignored.
        if (GameUtility.GetPlatform() == PlatformType.Mobile && 
            Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
