using UnityEngine;
using System.Collections.Generic;

namespace TiledGame
{
    /// <summary>
    /// Each frame while InputAllowed, passes the held direction to the TileSnapMotion on this object:
    /// the arrow keys on PC, a swipe on mobile, none when nothing is held.
    /// </summary>
    public class TiledPlayerInput : MonoBehaviour
    {
        /// <summary>
        /// Screen pixels a finger must move to count as a swipe.
        /// </summary>
        public float swipeDistance = 30;

        protected TileSnapMotion motion;
        protected Vector2 swipeStart;
        protected direction swipeDirection;

        // Looked up in Start, so the motion may be added to the object after this component.
        void Start()
        {
            motion = GetComponent<TileSnapMotion>();
        }

        void Update()
        {
            if (InputAllowed())
                motion.SetDirection((GameUtility.GetPlatform() == PlatformType.Mobile) ? SwipeDirection() : KeyDirection());
        }

        public virtual bool InputAllowed()
        {
            return true;
        }

        protected direction KeyDirection()
        {
            if (Input.GetKey(KeyCode.LeftArrow))
                return direction.left;

            if (Input.GetKey(KeyCode.RightArrow))
                return direction.right;

            if (Input.GetKey(KeyCode.UpArrow))
                return direction.up;

            if (Input.GetKey(KeyCode.DownArrow))
                return direction.down;

            return direction.none;
        }

        /// <summary>
        /// The direction of the first finger's last swipe, kept while it stays down; each swipe
        /// re-anchors, so a new swipe can turn without lifting the finger.
        /// </summary>
        protected direction SwipeDirection()
        {
            if (Input.touches.Length == 0)
                return direction.none;

            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                swipeStart = touch.position;
                swipeDirection = direction.none;
            }

            Vector2 swipe = touch.position - swipeStart;

            if ((Mathf.Abs(swipe.x) >= swipeDistance) || (Mathf.Abs(swipe.y) >= swipeDistance))
            {
                if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
                    swipeDirection = (swipe.x < 0) ? direction.left : direction.right;
                else
                    swipeDirection = (swipe.y < 0) ? direction.down : direction.up;

                swipeStart = touch.position;
            }

            return swipeDirection;
        }
    }
}
