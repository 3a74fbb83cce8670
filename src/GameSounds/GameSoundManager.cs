using UnityEngine;
using System.Collections.Generic;

namespace GameSounds
{
	/// <summary>
	/// Manages all game sounds. Plays the sounds and keeps track of sound
	/// players in a pool. Game sounds are a way of separating Unity's
	/// no-nonsense sound solution from the world of project specific options.
	/// This class is a main point of user interaction with the GameSound system
	/// and should not have problems to be put in every project where the distinction
	/// of music/sound and volume controls is needed.
	/// </summary>
	public class GameSoundManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first instance to wake; later instances destroy themselves.
		/// </summary>
		protected static GameSoundManager _gameSounds;

		protected float _mainVolume;

		[HideInInspector]
		public List<GameSoundPlayer> soundPlayerPool;
		
		public GameObject soundPlayerPrefab;
		public int poolSize;
		public int maxPoolSize;
		
		public BaseDelegate onVolumeChange;
		
		public static GameSoundManager gameSounds
		{
			get
			{
				return _gameSounds;
			}
		}
		
		public float mainVolume
		{
			get
			{
				return _mainVolume;
			}
			set
			{
				_mainVolume = value;
				
				// Listeners only hear main volume changes made through this setter.
				if (onVolumeChange != null)
				{
					onVolumeChange();
				}
			}
		}
		
		void Awake()
		{
			AwakeGameSounds();
		}
		
		protected void AwakeGameSounds()
		{
			// A duplicate manager destroys its whole GameObject, pool included.
			if (_gameSounds != null)
			{
				Destroy( gameObject );
				return;
			}
			
			_gameSounds = this;
			_mainVolume = 1;
			
			DontDestroyOnLoad( gameObject );
			AssemblePool();
		}
		
		/// <summary>
		/// Prefills poolSize inactive players; more are added on demand up to maxPoolSize.
		/// </summary>
		protected void AssemblePool()
		{
			soundPlayerPool = new List<GameSoundPlayer>();
			
			for (int i = 0; i < poolSize; i++)
			{
				CreatePoolObject();
			}
		}
		
		protected GameSoundPlayer CreatePoolObject()
		{
			// Create new player and set up
			GameObject newPlayer = (GameObject)Instantiate( soundPlayerPrefab.gameObject );
			newPlayer.transform.parent = transform;
			
			GameSoundPlayer soundPlayer = newPlayer.GetComponent<GameSoundPlayer>();
			
			soundPlayerPool.Add( soundPlayer );
			
			// Inactive means free; GetSoundPlayerFromPool hands out only inactive players.
			newPlayer.SetActive( false );
			
			return soundPlayer;
		}
		
		protected GameSoundPlayer GetSoundPlayerFromPool()
		{
			for (int i = 0; i < soundPlayerPool.Count; i++)
			{
				GameSoundPlayer player = soundPlayerPool[i];
				if( player.gameObject.activeSelf == false )
				{
					player.gameObject.SetActive( true );
					return player;
				}
			}
			
			// When every player is busy and maxPoolSize is reached the sound is dropped and null
			// is returned.
			if (soundPlayerPool.Count < maxPoolSize)
			{
				return CreatePoolObject();
			}
			return null;
		}
		
		public static GameSoundPlayer PlaySound( GameSound sound, Vector3 position )
		{
			if (gameSounds != null && sound != null)
			{
				// The volume multiplier is taken now; later volume changes do not reach sounds
				// already playing.
				float volumeMult = gameSounds.mainVolume * sound.volumeMultiplier;
				
				GameSoundPlayer player = _gameSounds.GetSoundPlayerFromPool();
				
				if (player != null)
				{
					player.transform.position = position;
					
					player.InitSound( sound.soundPlayData, volumeMult );
					
					return player;
				}
			}
			
			return null;
		}
	}
}
