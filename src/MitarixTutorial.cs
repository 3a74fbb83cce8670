/*
 * Touch-driven tutorial that steps through a list of objects while a game is in progress. Each
 * step must stay up for tutorialStepTime before a touch advances it. After the last step the whole
 * object deactivates. It runs only off PC (unless debugForce is set) and only when the game mode's
 * meta progress index is 0.
 */
using UnityEngine;
using System.Collections.Generic;

using GameStuff;

public class MitarixTutorial : MonoBehaviour
{
    // Fields.
    public float tutorialStepTime;
    protected float tutorialTimer;

    public List<GameObject> tutorialSteps;
    public bool debugForce;

    // Private fields.
    protected int nowStep;

    // Start.
    void Start()
    {
        if (GameUtility.GetPlatform() == PlatformType.PC && debugForce == false)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (BaseMetaGame.metaGame.currentGameMode.GetMetaProgressIndex() != 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        tutorialTimer = tutorialStepTime;
        // Step 0 is not switched on here; only later steps are activated, in Update.
        nowStep = 0;
    }

    // Touch advance.
    void Update()
    {
        if (BaseGame.baseGame.status == GameStatus.inProgress)
        {
            if (tutorialTimer > 0)
            {
                tutorialTimer -= Time.deltaTime;
            }

            if (Input.touches.Length > 0 || (debugForce && Input.GetMouseButtonDown(0)))
            {
                // The check is strict, so the timer must fall below zero before a touch counts. A
                // held touch advances only one step, because the timer resets for each new step.
                if (tutorialTimer < 0)
                {
                    tutorialSteps[nowStep].SetActive(false);
                    nowStep++;
                    if (nowStep < tutorialSteps.Count)
                    {
                        tutorialSteps[nowStep].SetActive(true);
                        tutorialTimer = tutorialStepTime;
                    }
                    else
                    {
                        // Advancing past the end, for example nowStep reaching 3 with three steps,
                        // disables the tutorial.
                        this.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
