/*
 * Activator that turns on the boosted UI and turns off the normal one when the current game has
 * its gold mark, does the reverse otherwise, then reports completion.
 */
using UnityEngine;
using Activators;

public class Act_StartUI : Activator
{
    // Fields.
    public GameObject normalUI;
    public GameObject boostedUI;

    // Override the activation.
    protected override void OnActivate(int activationIndex)
    {
        if (XonGame.game.goldAchieved)
        {
            this.normalUI.SetActive(false);
            this.boostedUI.SetActive(true);
        }
        else
        {
            this.normalUI.SetActive(true);
            this.boostedUI.SetActive(false);
        }
        Complete();
    }
}
