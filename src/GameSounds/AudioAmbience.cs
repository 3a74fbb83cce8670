/*
 * Plays a looping ambient source and fades its volume toward a level picked by activation index.
 * While the source is audible, it also plays random sounds from a list at random intervals. The
 * source volume is its starting volume times the fading multiplier times the volume group, and it
 * is recomputed on each fade step and on every main or group volume change.
 */
using UnityEngine;
using System.Collections.Generic;
using Activators;

namespace GameSounds
{
	public class AudioAmbience : Activator
	{
		public List<float> volumeOptions;
		public float fadeTime;
		public AudioSource ambientAudio;
		public VolumeGroup volumeGroup;
		
		protected bool ambienceActive;
		protected float originalSourceVolume;
		
		protected float ambienceVolumeMult;
		protected float targetAmbience;
		
		public List<GameSound> randomSounds;
		public bool neverPlayLast;
		protected int lastPlayed;
		public float randomDelayMin;
		public float randomDelayMax;
		protected float randomDelayLeft;
		
		void Start()
		{
			InitAmbience();
		}
		
		protected void InitAmbience()
		{
			if (ambientAudio == null)
			{
				ambientAudio = audio;
			}
			
			if (ambientAudio != null)
			{
				ambientAudio.loop = true;
				originalSourceVolume = ambientAudio.volume;
				
				ambientAudio.Play();
			}
			
			// volumeOptions needs at least one entry, and the ambience starts at the first option
			// without fading.
			targetAmbience = volumeOptions[0];
			ambienceVolumeMult = targetAmbience;
			
			GameSound.LinkOnVolumeChange(volumeGroup, new BaseDelegate(RefreshAmbienceSource));
			
			RefreshAmbienceSource();
			
			RandomizeDelay();
			
			lastPlayed = -1;
		}
		
		void OnDestroy()
		{
			GameSound.UnlinkOnVolumeChange(volumeGroup, new BaseDelegate(RefreshAmbienceSource));
		}
		
		protected override void OnActivate (int activationIndex)
		{
			if (activationIndex >= 0 && activationIndex < volumeOptions.Count)
			{
				targetAmbience = volumeOptions[activationIndex];
			}
		 
			Complete();
		}
		
		protected void RandomizeDelay()
		{
			randomDelayLeft = Random.Range(randomDelayMin, randomDelayMax);
		}
		
		void Update()
		{
			AmbienceUpdate();
		}
		
		protected void AmbienceUpdate()
		{
			if (ambientAudio != null)
			{
				// Random sounds pause while the source is silent, so fading or muting the ambience
				// to zero stops them too.
				if (ambientAudio.volume > 0)
				{
					RandomSoundsUpdate();
				}
			}
			
			if (ambienceVolumeMult != targetAmbience)
			{
				if (ambienceVolumeMult < targetAmbience)
				{
					// The multiplier moves by deltaTime/fadeTime per frame, so with fadeTime 2 a
					// change from 0 to 1 takes two seconds.
					ambienceVolumeMult = Mathf.Min(targetAmbience, ambienceVolumeMult+Time.deltaTime/fadeTime);
				}
				else if (ambienceVolumeMult > targetAmbience)
				{
					ambienceVolumeMult = Mathf.Max(targetAmbience, ambienceVolumeMult-Time.deltaTime/fadeTime);
				}
				
				RefreshAmbienceSource();
			}
		}
		
		protected void RefreshAmbienceSource()
		{
			if (ambientAudio != null)
			{
				ambientAudio.volume = originalSourceVolume * ambienceVolumeMult * (volumeGroup != null ? volumeGroup.volume : 1);
			}
		}
		
		protected void RandomSoundsUpdate()
		{
			if (randomSounds.Count > 0)
			{
				randomDelayLeft -= Time.deltaTime;
				if (randomDelayLeft <= 0)
				{
					PlayRandomSound();
					RandomizeDelay();
				}
			}
		}
		
		public void PlayRandomSound()
		{
			List<GameSound> rSounds = GetRandomizedSounds();
			
			int possibleOptions = rSounds.Count;
			// With a last pick recorded, one fewer index is drawn and draws at or above it shift
			// up by one, skipping it: with 4 sounds and lastPlayed 1, a draw of 0 stays 0, while 1
			// and 2 become 2 and 3.
			if (possibleOptions > 1 && lastPlayed >= 0)
			{
				possibleOptions--;
			}
			
			int pickIndex = Random.Range( 0, possibleOptions );
			if (pickIndex >= lastPlayed && possibleOptions < rSounds.Count)
			{
				pickIndex++;
			}
			
			if (neverPlayLast)
			{
				lastPlayed = pickIndex;
			}
 
			rSounds[pickIndex].Play();
		}
		
		protected virtual List<GameSound> GetRandomizedSounds()
		{
			return randomSounds;
		}
	}
}
