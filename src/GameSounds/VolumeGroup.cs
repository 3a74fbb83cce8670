/*
 * A volume level that can be muted and nested under a parent group. Its effective volume is its
 * own times that of every ancestor, or 0 when any of them is muted; for example, 0.5 under a
 * parent at 0.8 gives 0.4.
 */
using UnityEngine;

namespace GameSounds
{
	public class VolumeGroup : MonoBehaviour
	{
		public VolumeGroup parentGroup;
		
		[SerializeField]
		protected float _volume;
		
		protected bool _muted;
		
		public BaseDelegate onVolumeChange;
		
		public float volume
		{
			get
			{
				if (muted == false)
				{
					float v = _volume;
					if (null != parentGroup)
					{
						v *= parentGroup.volume;
					}
					return v;
				}
				return 0;
			}
			set
			{
				_volume = value;
				
				if (onVolumeChange != null)
				{
					onVolumeChange();
				}
			}
		}

		public bool muted
		{
			get
			{
				return _muted;
			}
			set
			{
				_muted = value;
				
				if (onVolumeChange != null)
				{
					onVolumeChange();
				}
			}
		}
		
		/// <summary>
		/// The callback is also added to every ancestor, so a change to a parent notifies listeners
		/// of its children.
		/// </summary>
		public void LinkDelegate( BaseDelegate callback )
		{
			onVolumeChange += callback;
			if (parentGroup != null)
			{
				parentGroup.LinkDelegate( callback );
			}
		}
		
		public void UnlinkDelegate( BaseDelegate callback )
		{
			onVolumeChange -= callback;
			if (parentGroup != null)
			{
				parentGroup.UnlinkDelegate( callback );
			}
		}
	}
}
