/*
 * Colours each progress-bar segment by the state of the level at its index. Completion is checked
 * first, so a completed level gets completedColor however often it was played. Otherwise a level
 * played at least once gets playedColor, and any other level gets neverColor.
 */
using UnityEngine;
using GameLevels;

namespace GameStuff
{
    public class SRL_ProgressBar_Color : SRL_ProgressBar
    {
        public Color neverColor;
        public Color playedColor;
        public Color completedColor;

        protected override void ChangeSegmentVisuals(int i, SRL_ProgressBarSegment segment)
        {
            Level level = LevelManager.manager.GetLevel(i);
            if (level.completed) {
                segment.segmentRenderer.color = completedColor;
            } else if (level.played > 0) {
                segment.segmentRenderer.color = playedColor;
            } else {
                segment.segmentRenderer.color = neverColor;
            }
        }
    }
}
