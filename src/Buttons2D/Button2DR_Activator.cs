/*
 * Runs activations from button events. A click release locks global input, runs activateOnClick,
 * and unlocks once that activation reports back. Hover and hover-off fire their activations
 * without waiting. Subclasses extend OnActivationComplete to act after the click activation
 * finishes.
 */
using UnityEngine;

using Activators;

namespace Buttons2D {
    public class Button2DR_Activator : Button2DResponse {

        public Activation activateOnClick;
        public Activation activateOnHover;
        public Activation activateOnHoverOff;

        public override void OnLeftClickUp() {

            // Without an activator nothing runs, so input is never locked.
            if(activateOnClick.activator != null) {
                Button2DManager.LockInput();
                activateOnClick.Activate(OnActivationComplete);
            }
        }

        protected virtual void OnActivationComplete(Activator activator) {
            Button2DManager.UnlockInput();
        }

        public override void OnHover() {
            if(activateOnHover != null) {
                activateOnHover.Activate(null);
            }
        }

        public override void OnHoverOff() {
            if(activateOnHoverOff != null) {
                activateOnHoverOff.Activate(null);
            }
        }
    }
}
