/*
 * Builds a segmented progress bar at Start. The line from pointA to pointB is cut into one equal
 * slot per LevelManager level proxy, with a separator instance at each inner boundary and a
 * segment instance centred in each slot, all parented to this object. The current-level indicator
 * is moved onto the segment for the run's progress index, or hidden when no run is active. Each
 * segment's sprite is scaled to fill its slot, then ChangeSegmentVisuals styles it per level
 * index.
 */
using System.Collections.Generic;
using GameLevels;
using UnityEngine;

namespace GameStuff
{
    public class SRL_ProgressBar : MonoBehaviour
    {
        public GameObject seperatorPrefab;
        protected List<GameObject> seperators;

        public SRL_ProgressBarSegment segmentPrefab;
        protected List<SRL_ProgressBarSegment> segments;

        /// <summary>
        /// Passed unchanged to BaseMetaGame.GetGameModeType to find the SRLevels mode.
        /// </summary>
        public int gameModeProgress = -1;

        /// <summary>
        /// Used in place of the sprite's rect size when both components are non-zero.
        /// </summary>
        public Vector2 segmentSpriteSize;
        public Vector3 segmentOffset;
        public float segmentHeight;
        public Transform pointA;
        public Transform pointB;
        public Transform currentLevelIndicator;

        protected Transform myTransform;

        void Start()
        {
            InitBar();
        }

        protected virtual void InitBar()
        {
            GameMode_SRLevels gameMode = BaseMetaGame.GetGameModeType<GameMode_SRLevels>(gameModeProgress);
            myTransform = transform;
            Vector3 A = pointA.position;
            Vector3 B = pointB.position;
            float dist = Vector3.Distance(A, B);
            int amount = LevelManager.manager.levelProxies.Count;
            // Example: a 10-unit line with 5 levels gives 2 units per slot.
            float segmentDist = dist / amount;

            seperators = new List<GameObject>();
            // The loop places amount - 1 separators: 5 slots have 4 inner boundaries, at 2, 4, 6
            // and 8 units from A.
            for (int i = 0; i < amount - 1;i++) {
                Vector3 seperatorPos = A + (B - A).normalized * (segmentDist * (i + 1));
                Quaternion seperatorRot = myTransform.rotation;
                GameObject seperator = (GameObject)Object.Instantiate(seperatorPrefab, seperatorPos, seperatorRot);
                seperators.Add(seperator);
                seperator.transform.parent = myTransform;
            }

            if (currentLevelIndicator != null) {
                // Hidden when there is no active run; otherwise the indicator stays at its scene
                // position until the loop below finds its segment.
                if (gameMode == null || !gameMode.playthroughActive) {
                    currentLevelIndicator.gameObject.SetActive(false);
                }
            }

            segments = new List<SRL_ProgressBarSegment>();
            for (int i = 0; i < amount; i++) {
                // This is the centre of slot i plus segmentOffset; with 2-unit slots, slot 0's
                // centre is 1 unit from A.
                Vector3 segmentPos = A + (B - A).normalized * (segmentDist * (i + 0.5f)) + segmentOffset;
                Quaternion segmentRot = myTransform.rotation;
                SRL_ProgressBarSegment segment = (SRL_ProgressBarSegment)Object.Instantiate(segmentPrefab, segmentPos, segmentRot);
                segments.Add(segment);
                segment.transform.parent = myTransform;

                // If the progress index is past the last slot, nothing matches and the indicator
                // keeps its scene position.
                if (currentLevelIndicator != null && gameMode != null && gameMode.playthroughActive && gameMode.GetMetaProgressIndex() == i) {
                    currentLevelIndicator.position = segmentPos;
                }

                float sizeX = segment.segmentRenderer.sprite.rect.width;
                float sizeY = segment.segmentRenderer.sprite.rect.height;
                // Both components must be set; if either is zero, the sprite rect is used.
                if (segmentSpriteSize.x != 0 && segmentSpriteSize.y != 0) {
                    sizeX = segmentSpriteSize.x;
                    sizeY = segmentSpriteSize.y;
                }
                // The scale is slot length over sprite size, e.g. slot 2 over size 0.5 gives a
                // scale of 4 along the bar.
                segment.segmentRenderer.transform.localScale = new Vector3(segmentDist / sizeX, segmentHeight / sizeY, 1);
                
                if (segment != null) {
                    ChangeSegmentVisuals(i, segment);
                }
            }
        }

        /// <summary>
        /// Empty by default; subclasses set colour or sprite from the level's state.
        /// </summary>
        protected virtual void ChangeSegmentVisuals(int i, SRL_ProgressBarSegment segment)
        {
            
        }
    }
}
