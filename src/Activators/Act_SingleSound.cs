using UnityEngine;

using GameSounds;

namespace Activators {
	/// <summary>
	/// Plays the sound at this object's position and completes once it is started.
	/// </summary>
	public class Act_SingleSound : Activator {

        public GameSound sound;

        protected override void OnActivate(int activationIndex) {
            sound.Play(transform.position);
            Complete();
        }

        protected override void OnComplete() { }

        protected override void OnCancel() { }
	}
}
