/*
 * On mobile only, hides a button and counts down stayTime. When the countdown expires, it starts
 * DataLink initialization. Its callback fires the onTimer activation, and that activation's
 * completion loads the next scene.
 */
using UnityEngine;
using Activators;

public class TitleScreenHax : MonoBehaviour
{
    // Fields.
    public GameObject disableButton;

    protected bool isMobile;

    public float stayTime;
    public Activation onTimer;

    // Yeah.
    void Start()
    {
        isMobile = (GameUtility.GetPlatform() == PlatformType.Mobile);

        if (isMobile)
        {
            disableButton.SetActive(false);
        }
    }

    // Timer.
    void Update()
    {
        // stayTime ends at zero or below once initialization starts, so it runs once. A stayTime
        // set to 0 or less means it never runs.
        if (isMobile && stayTime > 0)
        {
            stayTime -= Time.deltaTime;

            if (stayTime <= 0)
            {
                Debug.Log("Starting authenticate, because mobile.");
                Debug.Log("Internet active: " + DataLinks.DataLink.internetActive);
                DataLinks.DataLink.Initialize(this.AuthenticateDone);
            }
        }
    }

    // Hee.
    protected void AuthenticateDone()
    {
        this.onTimer.Activate(this.DoneActivation);
    }

    // Change scene.
    protected void DoneActivation(Activator act)
    {
        // Loads the next scene in build order, for example index 1 from index 0.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
