/*
 * Lets a keyboard key press this object's Button2D by sending it the key trigger on the frame the
 * key goes down, unless global input or this key is locked. Activation indexes 0, 1 and 2 unlock,
 * lock or toggle the key, the reverse order from Act_LockButton, and then complete.
 */
using UnityEngine;

using Activators;

namespace Buttons2D {
	public class Button2DKey : Activator {
	
        public KeyCode key;
        protected Button2D button;

        public bool keyLocked = false;

        void Awake() {
            button = gameObject.GetComponent<Button2D>();
        }

        void Update() {

            if(!Button2DManager.manager.lockInput && !keyLocked) {
                if(Input.GetKeyDown(key)) {
                    button.OnKeyTrigger();
                }
            }

        }

        protected override void OnActivate(int activationIndex) {

            // Unlock
            if(activationIndex == 0) {
                keyLocked = false;
            }
            // Lock
            else if(activationIndex == 1) {
                keyLocked = true;
            }
            // Toggle
            else if(activationIndex == 2) {
                keyLocked = !keyLocked;
            }

            Complete();
        }
    }
}
