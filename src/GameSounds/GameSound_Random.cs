/*
 * Picks one clip by weighted chance, writes it into the template source and plays it through the
 * sound manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameSounds
{
	public class GameSound_Random : GameSound
	{
		[System.Serializable]
		public class randomSound
		{
			public AudioClip clip;
			public float chanceMult;
		}
		
		[SerializeField]
		protected List<randomSound> possibleSounds;
		
		[SerializeField]
		protected AudioSource _soundPlayData;
		
		public override AudioSource soundPlayData
		{
			get
			{
				return _soundPlayData;
			}
		}
		
		public override GameSoundPlayer Play (Vector3 position)
		{
			float totalMult = 0;
			for (int i = 0; i < possibleSounds.Count; i++)
			{
				totalMult += possibleSounds[i].chanceMult;
			}
			
			float randAmt = Random.Range(0, totalMult);
			
			float runningMult = 0;
			
			AudioClip pickedClip = null;
			
			for (int i = 0; i < possibleSounds.Count; i++)
			{
				runningMult += possibleSounds[i].chanceMult;
				
				// The draw picks the first clip whose running total of weights exceeds it, so
				// weights 1 and 3 give chances of 25% and 75%.
				if (randAmt < runningMult)
				{
					pickedClip = possibleSounds[i].clip;
					break;
				}
			}
			
			_soundPlayData.clip = pickedClip;
			
			return GameSoundManager.PlaySound(this, position);
		}
	}
}
