/*
 * Holds the SpriteRenderer that the progress bar scales and restyles for one segment.
 */
using UnityEngine;

namespace GameStuff
{
    public class SRL_ProgressBarSegment : MonoBehaviour
    {
        public SpriteRenderer segmentRenderer;
    }
}
