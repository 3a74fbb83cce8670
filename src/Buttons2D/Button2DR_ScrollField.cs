/*
 * Moves a linked slider's desired position while this button is hovered: on PC by the mouse wheel,
 * and on every other platform by vertical touch drag. Each result is clamped to 0..1, and the
 * slider eases the handle there if its own speed is positive.
 */
using UnityEngine;

namespace Buttons2D {
    public class Button2DR_ScrollField : Button2DResponse {

        public Button2DR_Slider adjustSlider;
        public float wheelStrength;
        public float touchStrength;

        void Update() {
            ScrollFieldUpdate();
        }
        
        protected void ScrollFieldUpdate() {

            PlatformType platform = GameUtility.GetPlatform();
            switch(platform) {
                // PCmode
                case PlatformType.PC:
                    PCScrollingUpdate();
                    break;

                // Mobile mode
                default:
                    TouchScrollingUpdate();
                    break;

            }

        }

        protected void PCScrollingUpdate() {

            // Apply scroll wheel if hovering
            if(button.hoverOver) {
                // The sign is negated, so scrolling the wheel up lowers the percentage.
                float amountMoved = -Input.GetAxis("Mouse ScrollWheel") * wheelStrength;
                adjustSlider.desiredHandlePerc = Mathf.Clamp(adjustSlider.desiredHandlePerc + amountMoved * Time.deltaTime, 0, 1);
            }
        }

        protected void TouchScrollingUpdate() {

            // Apply screen slides
            if(button.hoverOver) {
                // Dividing by screen height makes the drag independent of resolution. Example: a
                // 10-pixel drag on a 1000-pixel screen with touchStrength 5 gives 0.05, which is
                // then scaled by deltaTime.
                float amountMoved = button.touch.deltaPosition.y / Screen.height * touchStrength;
                adjustSlider.desiredHandlePerc = Mathf.Clamp(adjustSlider.desiredHandlePerc + amountMoved * Time.deltaTime, 0, 1);
            }
        }
    }
}
