/*
 * Flashes a sprite on click release: Awake makes it transparent, a release sets its alpha to 1,
 * and Update fades it back linearly. For example, a flashTime of 0.25 fades from full to zero in a
 * quarter second.
 */
using UnityEngine;

namespace Buttons2D {
    public class Button2DR_ClickFlash : Button2DResponse {

        public SpriteRenderer flashSprite;
        public float flashTime;

        protected override void ButtonResponseAwake() {
            base.ButtonResponseAwake();

            Color c = flashSprite.color;
            c.a = 0;
            flashSprite.color = c;
        }

        public override void OnLeftClickUp() {

            Color c = flashSprite.color;
            c.a = 1;
            flashSprite.color = c;
        }

        void Update() {
            
            Color c = flashSprite.color;
            if(c.a > 0) {
                c.a = Mathf.Max(0, c.a - Time.deltaTime / flashTime);
                flashSprite.color = c;
            }
        }
    }
}
