using UnityEngine;

using GameStuff;
using GameLevels;

public class MitarixGameProgressBar : SRL_ProgressBar_Color
{
    // Fields.
    public Color goldColor;

    // Override.
    protected override void ChangeSegmentVisuals(int i, SRL_ProgressBarSegment segment)
    {
        // Get the level.
        // Every level must be an XonLevel, and every segment a MitarixGameProgressSegment. Gold
        // segments skip the base colouring.
        XonLevel xonLevel = (XonLevel)LevelManager.manager.GetLevel(i);

        // Gold?
        if (xonLevel.goldAchieved)
        {
            // Gold highlight!
            segment.segmentRenderer.color = goldColor;
            ((MitarixGameProgressSegment)segment).goldRenderer.enabled = true;
        }
        else
        {
            // Original.
            base.ChangeSegmentVisuals(i, segment);
        }
    }
}
