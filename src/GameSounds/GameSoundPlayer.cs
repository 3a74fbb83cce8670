/*
 * A pooled player that copies the clip and playback settings from a template audio source onto its
 * own source, scales the volume by a multiplier and plays it. When a non-looping sound ends, it
 * deactivates itself, which marks it free in the pool.
 */
using UnityEngine;

namespace GameSounds
{
	public class GameSoundPlayer : MonoBehaviour
	{
		protected AudioSource source;
		protected float playingVolume;
		
		
		public AudioSource audioSource
		{
			get
			{
				return source;
			}
		}
		
		public float volume
		{
			get
			{
				return playingVolume;
			}
		}
		
		
		public void InitSound(AudioSource soundPlayData, float volumeMult)
		{
			source = audio;
			
			if (source != null && soundPlayData != null)
			{
				source.clip = soundPlayData.clip;
				// playingVolume keeps this unfaded volume, and MusicManager fades toward and from
				// it.
				playingVolume = soundPlayData.volume * volumeMult;
				source.volume = playingVolume;
				source.pitch = soundPlayData.pitch;
				source.pan = soundPlayData.pan;
				source.dopplerLevel = soundPlayData.dopplerLevel;
				source.minDistance = soundPlayData.minDistance;
				source.maxDistance = soundPlayData.maxDistance;
				source.loop = soundPlayData.loop;
				source.rolloffMode = soundPlayData.rolloffMode;
				source.spread = soundPlayData.spread;
				
				gameObject.SetActive( true );
				
				source.Play();
			}
		}
		
		void FixedUpdate ()
		{
			if (source.isPlaying == false && source.loop == false)
			{
				gameObject.SetActive( false );
			}
		}
	}
}
