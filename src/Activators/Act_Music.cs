/*
 * When activated, starts the given music, sets the music volume, or does both, depending on a
 * three-way flag, and then completes at once.
 */
using UnityEngine;

using GameSounds;

namespace Activators {
	public class Act_Music : Activator {

        public GameSound music;
        public ForceBoolean onlyVolumeNotMusic;
        public float volume = 1;

        protected override void OnActivate(int activationIndex) {

            // forceTrue sets only the volume, forceFalse only plays the music, and any other value
            // does both.
            if(onlyVolumeNotMusic != ForceBoolean.forceTrue) {
                MusicManager.PlayMusic(music);
            }

            if(onlyVolumeNotMusic != ForceBoolean.forceFalse) {
                MusicManager.music.desiredVolume = volume;
            }

            Complete();
        }

        protected override void OnComplete() { }

        protected override void OnCancel() { }
	}
}
