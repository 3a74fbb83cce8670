using UnityEngine;

namespace TiledGame
{
    /// <summary>
    /// Switches the sprite of a TileSnapMotion's object to match the direction it moves in.
    /// </summary>
    public class TileSnapVisuals : MonoBehaviour
    {
        protected TileSnapMotion motion;
        protected direction showingDirection;
        protected SpriteRenderer sprtRenderer;

        // Set up in Start, since the subclasses' Awake hides a base Awake.
        void Start()
        {
            motion = GetComponent<TileSnapMotion>();
            sprtRenderer = GetComponent<SpriteRenderer>();
        }

        void Update()
        {
            VisualsUpdate();
        }

        /// <summary>
        /// Redraws only when the motion's direction differs from the one shown.
        /// </summary>
        protected virtual void VisualsUpdate()
        {
            if (showingDirection != motion.currentDirection)
            {
                showingDirection = motion.currentDirection;

                ChangeSpriteToDirection(showingDirection);
            }
        }

        protected virtual void ChangeSpriteToDirection(direction dir)
        {
        }
    }
}
