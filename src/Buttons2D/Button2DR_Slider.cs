/*
 * Places a handle along the segment from pointA to pointB by a percentage between 0 and 1. While
 * the button is held, the pointer is projected onto the segment to set the desired percentage.
 * With moveHandleSpeed 0 the handle jumps there; otherwise it eases toward the desired value every
 * frame, so other code can move it by writing desiredHandlePerc.
 */
using UnityEngine;

namespace Buttons2D {
    public class Button2DR_Slider : Button2DResponse {

        public Transform pointA;
        public Transform pointB;
        public Transform sliderHandle;

        /// <summary>
        /// 0 means the handle jumps straight to the target while sliding; a positive value is the
        /// easing rate.
        /// </summary>
        public float moveHandleSpeed;

        protected bool sliding = false;

        public float sliderPercentage {
            get { return handlePerc; }
        }

        public float desiredHandlePerc = 0;
        protected float handlePerc = 0;

        public override void OnLeftClick() {
            sliding = true;
        }

        public override void OnLeftClickUp() {
            sliding = false;
        }

        void Update() {
            SliderUpdate();
        }

        protected void SliderUpdate() {
            
            Vector3 dir = pointB.position - pointA.position;

            if(sliding) {
                // Get position
                Vector3 pointToCheck = Vector3.zero;

                PlatformType platform = GameUtility.GetPlatform();

                switch(platform) {
                    // PC Mode
                    case PlatformType.PC:
                        // A release off the button sends no OnLeftClickUp.
                        sliding = !Input.GetMouseButtonUp(0);
                        // The first entry comes from the first camera the manager found.
                        if(Button2DManager.manager.mousePos.Count > 0) {
                            pointToCheck = Button2DManager.manager.mousePos[0];
                        }
                        break;

                    // Mobile mode
                    case PlatformType.Mobile:
                        // Mobile uses the main camera instead of the manager's camera list.
                        pointToCheck = Camera.main.ScreenToWorldPoint(button.touch.position);
                        break;
                }

                desiredHandlePerc = PointToLinePercentage(pointA.position, pointB.position, pointToCheck);

                // Set up handle position
                if(moveHandleSpeed == 0) {
                    handlePerc = desiredHandlePerc;
                    sliderHandle.position = pointA.position + dir * handlePerc;
                }
            }

            // Moving towards a desired position
            if(moveHandleSpeed > 0) {
                // Example: a speed of 10 at 60 frames per second closes about 17% of the remaining
                // gap each frame.
                handlePerc = Mathf.Lerp(handlePerc, desiredHandlePerc, Time.deltaTime * moveHandleSpeed);
                sliderHandle.position = pointA.position + dir * handlePerc;
            }
        }

        // Taken from recommendation on stackoverflow.com
        //http://stackoverflow.com/questions/3120357/get-closest-point-to-a-line
        public static float PointToLinePercentage(Vector3 A, Vector3 B, Vector3 P) {
            // Projects P onto AB, snaps the projection to an endpoint when it falls outside, and
            // returns the distance from A as a fraction of AB. Example: A=(0,0), B=(4,0) and
            // P=(1,3) give 0.25.
            var AP = P - A;
            var AB = B - A;

            float absq = AB.sqrMagnitude;
            var t = Vector3.Dot(AP, AB) / absq;

            var Q = A + AB * t;

            if(t < 0) {
                Q = A;
            } else if(t > 1) {
                Q = B;
            }

            return (Q - A).magnitude / AB.magnitude;
        }

        /// <summary>
        /// Sets both values, so the handle jumps without easing; the percentage is not clamped.
        /// </summary>
        public void SetSliderPosition(float percentage) {
            Vector3 dir = pointB.position - pointA.position;

            desiredHandlePerc = percentage;
            handlePerc = percentage;
            sliderHandle.position = pointA.position + dir * handlePerc;
        }
    }
}
