/*
 * Loads the named scene once the click activation finishes, after the base has unlocked input.
 */
using UnityEngine;

using Activators;

namespace Buttons2D {
    public class Button2DR_Scene : Button2DR_Activator {

        public string loadScene;

        protected override void OnActivationComplete(Activator activator) {
            base.OnActivationComplete(activator);

            Application.LoadLevel(loadScene);
        }
    }
}
