using UnityEngine;

using GameSounds;

namespace Activators {
	/// <summary>
	/// Plays the sound at this object's position; nothing here calls Complete.
	/// </summary>
	public class Act_SingleSound : Activator {

        public GameSound sound;

        protected override void OnActivate(int activationIndex) {
            sound.Play(transform.position);
        }

        protected override void OnComplete() { }

        protected override void OnCancel() { }
	}
}
