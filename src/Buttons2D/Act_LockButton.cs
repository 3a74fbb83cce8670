/*
 * For activation index 0, 1 or 2, locks, unlocks or toggles the lock of every listed button, then
 * completes. Any other index changes nothing but still completes.
 */
using UnityEngine;
using System.Collections.Generic;

using Activators;

namespace Buttons2D {
	public class Act_LockButton : Activator {
	
        public List<Button2D> lockButtons;

        protected override void OnActivate(int activationIndex) {

            // Lock
            if(activationIndex == 0) {
                foreach(Button2D button in lockButtons) {
                    // Goes through the locked property, so responses hear OnLock only from buttons
                    // that were not already locked.
                    button.locked = true;
                }
            }
            // Unlock
            else if(activationIndex == 1) {
                foreach(Button2D button in lockButtons) {
                    button.locked = false;
                }
            }
            // Toggle
            else if(activationIndex == 2) {
                foreach(Button2D button in lockButtons) {
                    button.locked = !button.locked;
                }
            }

            Complete();
        }

        protected override void OnComplete() { }

        protected override void OnCancel() { }
    }
}
