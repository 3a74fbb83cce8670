/*
 * Swaps each progress-bar segment's sprite by level state: completed first, then played at least
 * once, else never played. The swap happens after InitBar has scaled the renderer, so the scale
 * still comes from the prefab sprite's size unless segmentSpriteSize is set.
 */
using UnityEngine;
using GameLevels;

namespace GameStuff
{
    public class SRL_ProgressBar_Sprite : SRL_ProgressBar
    {
        public Sprite neverSprite;
        public Sprite playedSprite;
        public Sprite completedSprite;

        protected override void ChangeSegmentVisuals(int i, SRL_ProgressBarSegment segment)
        {
            Level level = LevelManager.manager.GetLevel(i);
            if (level.completed) {
                segment.segmentRenderer.sprite = completedSprite;
            } else if (level.played > 0) {
                segment.segmentRenderer.sprite = playedSprite;
            } else {
                segment.segmentRenderer.sprite = neverSprite;
            }
        }
    }
}
