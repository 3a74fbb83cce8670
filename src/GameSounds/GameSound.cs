using UnityEngine;

namespace GameSounds
{
	/// <summary>
	/// The base class of all sound instances.
	/// </summary>
	public abstract class GameSound : MonoBehaviour
	{
		/// <summary>
		/// Serialized so the group can be set in the inspector while the public property stays
		/// read-only.
		/// </summary>
		[SerializeField]
		protected VolumeGroup _volumeGroup;
		
		public VolumeGroup volumeGroup
		{
			get
			{
				return _volumeGroup;
			}
		}
		
		/// <summary>
		/// 1 when no group is set, so ungrouped sounds only follow main volume.
		/// </summary>
		public float volumeMultiplier
		{
			get
			{
				if (_volumeGroup != null)
				{
					return _volumeGroup.volume;
				}
				
				return 1;
			}
		}
		
		/// <summary>
		/// AudioSource whose clip and settings are copied onto a pooled player; null here.
		/// </summary>
		public virtual AudioSource soundPlayData
		{
			get
			{
				return null;
			}
		}
		
		public GameSoundPlayer Play()
		{
			return Play( Vector3.zero );
		}

		/// <summary>
		/// Plays the sound at a given position. The method returns a GameSoundPlayer.
		/// The GameSoundPlayer which is used to play the sound can not be used
		/// to manage other GameSounds.
		/// </summary>
		/// <param name="position">
		/// A <see cref="Vector3"/>
		/// </param>
		public abstract GameSoundPlayer Play( Vector3 position );
		
		/// <summary>
		/// Listens to main volume and to the group and each parent group, since VolumeGroup links
		/// along the chain.
		/// </summary>
		public static void LinkOnVolumeChange(VolumeGroup group, BaseDelegate onVolumeChange)
		{
			// GameSoundManager must already exist, or this throws.
			GameSoundManager.gameSounds.onVolumeChange += onVolumeChange;
			if (group != null)
			{
				group.LinkDelegate( onVolumeChange );
			}
		}
		
		public static void UnlinkOnVolumeChange(VolumeGroup group, BaseDelegate onVolumeChange)
		{
			GameSoundManager.gameSounds.onVolumeChange -= onVolumeChange;
			if (group != null)
			{
				group.UnlinkDelegate( onVolumeChange );
			}
		}
		
	}
}
