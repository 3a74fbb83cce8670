/*
 * Locks global button input, runs the wrapped activation, and unlocks and completes once that
 * activation reports back. Cancelling passes the cancel on to the wrapped activator.
 */
using UnityEngine;

using Activators;

namespace Buttons2D {
    public class Act_InputLock : Activator {

        public Activation activate;

        protected override void OnActivate(int activationIndex) {
            
            Button2DManager.LockInput();

            activate.Activate(OnActivationComplete);
        }

        protected void OnActivationComplete(Activator activator) {

            Button2DManager.UnlockInput();
            Complete();
        }

        protected override void OnComplete() { }

        protected override void OnCancel() {
            activate.activator.Cancel();
        }

    }
}
