using UnityEngine;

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
        /// <summary>
        /// Whether the first finger's touch may swipe: its start was seen, outside every
        /// InputPreventionArea.
        /// </summary>
        protected bool swipeAllowed;

        // Looked up in Start, so the motion may be added to the object after this component.
        void Start()
        {
            motion = GetComponent<TileSnapMotion>();
        }

        // The swipe is followed while input is not allowed too, so that no touch's start goes unseen.
        void Update()
        {
            direction held = (GameUtility.GetPlatform() == PlatformType.Mobile) ? SwipeDirection() : KeyDirection();
            if (InputAllowed())
                motion.SetDirection(held);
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
        /// re-anchors, so a new swipe can turn without lifting the finger. A touch whose start was
        /// not seen, or that began on an InputPreventionArea, is no swipe until it lifts.
        /// </summary>
        protected direction SwipeDirection()
        {
            if (Input.touches.Length == 0)
            {
                swipeAllowed = false;
                return direction.none;
            }

            Touch touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                swipeStart = touch.position;
                swipeDirection = direction.none;
                swipeAllowed = !InPreventionArea(touch.position);
            }

            if (!swipeAllowed)
                return direction.none;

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

        protected bool InPreventionArea(Vector2 screenPosition)
        {
            if (InputPreventionArea.areas != null)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(screenPosition);
                foreach (InputPreventionArea area in InputPreventionArea.areas)
                {
                    if (area.preventionArea.OverlapPoint(point))
                        return true;
                }
            }
            return false;
        }
    }
}
