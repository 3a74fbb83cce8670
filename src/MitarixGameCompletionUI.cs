/*
 * On game completion, fires the gold announcement if the Mitarix game mode has a pending gold
 * completion and the regular one otherwise. It then writes the last play score into every
 * completion text.
 */
using UnityEngine;
using System.Collections.Generic;

using GameStuff;
using GameLevels;
using Activators;

public class MitarixGameCompletionUI : GameCompletionUI
{
    // Fields.
    public Activation onAnnounceGoldCompletion;

    public List<SpriteText> completionScoreTexts;


    protected override void AnnounceCompletion()
    {
        GameMode_Mitarix gameMode = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();

        // TryAnnounceGoldCompletion clears the pending flag when it returns true, so the gold
        // announcement fires once per gold completion.
        if (gameMode.TryAnnounceGoldCompletion())
        {
            this.onAnnounceGoldCompletion.Activate();
        }
        else
        {
            this.onAnnounceCompletion.Activate();
        }

        int score = gameMode.GetLastPlayScore();
        foreach (SpriteText completionScore in completionScoreTexts)
        {
            completionScore.text = string.Empty + score;
        }
    }
}
