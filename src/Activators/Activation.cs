using UnityEngine;

namespace Activators {
    /// <summary>
    /// Inspector link to an Activator and the index it is started with. Unity creates these
    /// fields, so an Activation always exists but may have no activator; then Activate does
    /// nothing and no callback fires.
    /// </summary>
    [System.Serializable]
    public class Activation {

        public Activator activator;
        public int activationIndex;

        public void Activate() {
            Activate(null);
        }

        public void Activate(ActivationCompleted onComplete) {
            if(activator != null) {
                activator.Activate(activationIndex, onComplete);
            }
        }
    }
}
