/*
 * Toggles a volume group's mute on each click release and shows the state by swapping the sprite
 * set of a linked sprite response. Awake applies the group's current state so the sprites match
 * from the start.
 */
using UnityEngine;

using GameSounds;

namespace Buttons2D {
    public class Button2DR_MuteVolume : Button2DResponse {

        public VolumeGroup volumeGroup;
        public Button2DR_Sprite buttonSpriteRenderer;
        public ButtonSprites offSprites;

        protected override void ButtonResponseAwake() {
            base.ButtonResponseAwake();


            if(volumeGroup.muted) {
                Mute();
            } else {
                UnMute();
            }
        }

        public override void OnLeftClickUp() {
            base.OnLeftClickUp();

            if(volumeGroup.muted) {
                UnMute();
            } else {
                Mute();
            }
        }

        protected void Mute() {
            volumeGroup.muted = true;
            buttonSpriteRenderer.sprites = offSprites;
        }

        protected void UnMute() {
            volumeGroup.muted = false;
            // Unmuting restores the sprite response's default set rather than the set in use
            // before muting.
            buttonSpriteRenderer.sprites = buttonSpriteRenderer.defaultSprites;
        }
    }
}
