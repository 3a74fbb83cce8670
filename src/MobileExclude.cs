/*
 * At start, on mobile or when forceTest is set, deactivates the exclude list, activates the
 * include list and fires onMobile. Otherwise it leaves both lists alone and fires onWeb.
 */
using UnityEngine;
using System.Collections.Generic;
using Activators;

public class MobileExclude : MonoBehaviour
{
    // Fields
    public List<GameObject> excludeFromMobile;
    public List<GameObject> includeFromMobile;

    public Activation onWeb;
    public Activation onMobile;

    public bool forceTest;

    // Activations.
    void Start()
    {
        // forceTest makes the mobile branch run on any platform.
        if (GameUtility.GetPlatform() == PlatformType.Mobile || forceTest)
        {
            for (int i = 0; i < excludeFromMobile.Count; i++)
            {
                excludeFromMobile[i].SetActive(false);
            }
            for (int i = 0; i < includeFromMobile.Count; i++)
            {
                includeFromMobile[i].SetActive(true);
            }
							
							this.onMobile.Activate();
						}
						else
						{
							this.onWeb.Activate();
						}
    }
}
