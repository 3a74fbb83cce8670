using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Waits for inputDelay, then starts the game on the first click or listed key.
/// </summary>
public class XonLevelStarter : MonoBehaviour {

    public float inputDelay;
    protected float delayLeft;

    protected bool done;

    public List<KeyCode> checkKeys;

    public Activators.Activation onStart;

    public SpriteText levelNumText;

    void Awake()
    {
        delayLeft = inputDelay;
    }

	// Update is called once per frame
	void Update () {
        LevelStartUpdate();
	}

    protected void LevelStartUpdate()
    {
        if (!done)
        {
            if (delayLeft > 0)
                delayLeft -= Time.deltaTime;
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    GoStartLevel();
                    return;
                }

                // Keys are first checked the frame after the delay runs out, since the delay is
                // only tested at the top.
                foreach (KeyCode checkKey in checkKeys)
                {
                    if (Input.GetKeyDown(checkKey))
                    {
                        GoStartLevel();
                        break;
                    }
                }
            }
        }
    }

    protected void GoStartLevel()
    {
        // done keeps the level from being started twice.
        if (!done)
        {
            done = true;

            onStart.Activate(StartLevel);
        }
    }

    protected void StartLevel(Activators.Activator activator)
    {
        XonGame.game.StartGame();
    }
}
