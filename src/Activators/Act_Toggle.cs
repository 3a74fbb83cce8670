using UnityEngine;
using System.Collections.Generic;

namespace Activators {
    /// <summary>
    /// Keeps at most one entry active: leaving the old one fires onExitIndex, entering the new one
    /// fires onEnterIndex; -1 closes everything.
    /// </summary>
    public class Act_Toggle : Activator {
        
        [System.Serializable]
        public class ToggleIndex {
        
            public Activation onEnterIndex;
            public Activation onExitIndex;
	    }


        public List<ToggleIndex> toggleIndexes;
        public bool sameIndexCloses;

        protected int activeIndex;
        protected bool toggling;
        protected int toggleCount;

        void Awake() {
            activeIndex = -1;
        }

        protected override void OnActivate(int activationIndex) {

            // If you activate the same index and sameIndexCloses == true
            // then the index goes to -1 and closes whatever is active
            // It acts like a toggle
            if(activeIndex == activationIndex && sameIndexCloses) {
                // Selecting the active index again closes it.
                activationIndex = -1;
            }

            // Ignored while a change is still running; completes at once when nothing changes or when out of range.
            if(!toggling && activeIndex != activationIndex && activationIndex >= -1 && activationIndex < toggleIndexes.Count) {
                toggleCount = 1;

                if(activeIndex >= 0 && activeIndex < toggleIndexes.Count && toggleIndexes[activeIndex].onExitIndex.activator != null) {
                    toggleCount++;
                    toggleIndexes[activeIndex].onExitIndex.Activate(OnDoneToggling);
                }

                if(activationIndex >= 0 && toggleIndexes[activationIndex].onEnterIndex.activator != null) {
                    toggleCount++;
                    toggleIndexes[activationIndex].onEnterIndex.Activate(OnDoneToggling);
                }
                activeIndex = activationIndex;
                // OnDoneToggling counts the activations down and completes when all are done; the count
                // starts at 1 for this start, so activations that complete at once can't finish it early.
                // An activation with no activator never reports back, so it isn't counted.
                toggling = true;
                OnDoneToggling(this);
            } else if(!toggling) {
                Complete();
            }
        }

        /// <summary>
        /// Called once for the start and once per counted exit or enter activation; Complete only runs
        /// when the last one reports back.
        /// </summary>
        public void OnDoneToggling(Activator activator) {

            toggleCount--;
            if(toggleCount == 0) {
                Complete();
            }
        }

        protected override void OnComplete() {
            toggling = false;
        }

        protected override void OnCancel() { }
    }
}
