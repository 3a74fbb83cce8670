using UnityEngine;

namespace Activators {
    /// <summary>
    /// Base of every "do something, then report completion" component. An Activation starts it
    /// with its index; Complete ends it and reports back to that Activation's callback.
    /// </summary>
    public abstract class Activator : MonoBehaviour {

        /// <summary>
        /// True from the start of an activation until Complete or Cancel.
        /// </summary>
        protected bool activating;

        protected ActivationCompleted onCompleted;

        /// <summary>
        /// Entry point for Activation. A new activation while one runs replaces the callback, so
        /// only the latest caller hears of the completion.
        /// </summary>
        public void Activate(int activationIndex, ActivationCompleted onDone) {
            activating = true;
            onCompleted = onDone;
            OnActivate(activationIndex);
        }

        /// <summary>
        /// OnComplete runs before the callback; the callback is cleared first, so it fires once
        /// and may start this activator again.
        /// </summary>
        protected void Complete() {
            activating = false;
            ActivationCompleted done = onCompleted;
            onCompleted = null;
            OnComplete();
            if(done != null) {
                done(this);
            }
        }

        /// <summary>
        /// Clears activating before OnCancel, which may set it again to resume. The callback is
        /// kept for a later Complete.
        /// </summary>
        public void Cancel() {
            activating = false;
            OnCancel();
        }

        protected abstract void OnActivate(int activationIndex);

        protected virtual void OnComplete() { }

        protected virtual void OnCancel() { }
    }
}
