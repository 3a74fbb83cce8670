using UnityEngine;

namespace GameSounds
{
	/// <summary>
	/// A game sound which plays a single AudioSource.
	/// </summary>
	public class GameSound_Single : GameSound
	{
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
			return GameSoundManager.PlaySound( this, position );
		}
		
	}
	
	
}
