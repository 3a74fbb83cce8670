/*
 * Keeps the attached audio source's volume at its own base volume times the main volume and its
 * volume group. It reapplies this on start, whenever the base volume is set, and on every linked
 * volume change.
 */
using UnityEngine;

namespace GameSounds
{
	public class GameSoundAdjustor : MonoBehaviour
	{
		protected float originalVolume;
		
		public VolumeGroup volumeGroup;
		
		protected AudioSource source;
		
		
		public float originalVol
		{
			get
			{
				return originalVolume;
			}
			set
			{
				// The source is found first so that its inspector volume cannot later overwrite
				// the value being set.
				InitializeAudioSource();
				originalVolume = value;
				
				VolumeChanged();
			}
		}
		
		public AudioSource audioSource
		{
			get
			{
				InitializeAudioSource();
				
				return source;
			}
		}
		
		void Start ()
		{
			InitializeAudioSource();
			VolumeChanged();
			
			GameSound.LinkOnVolumeChange(volumeGroup, new BaseDelegate(VolumeChanged));
		}
		
		public void InitializeAudioSource()
		{
			if (source == null)
			{
				source = audio;
				if (source != null)
				{
					originalVolume = source.volume;
				}
			}
		}
		
		void OnDestroy()
		{
			GameSound.UnlinkOnVolumeChange(volumeGroup, new BaseDelegate(VolumeChanged));
		}
		
		public virtual void VolumeChanged()
		{
			// With no GameSoundManager or no audio source the volume is left as it is.
			if (GameSoundManager.gameSounds != null && source != null)
			{
				source.volume = originalVolume * GameSoundManager.gameSounds.mainVolume;
				
				if (volumeGroup != null)
				{
					source.volume *= volumeGroup.volume;
				}
			}
		}
	}
}
