/*
 * Keeps one music manager that plays tracks through the sound pool, newest first in a list, and
 * crossfades them every frame. A new track starts silent and rises over crossFadeTime to its own
 * volume times the music volume and group volume. Older tracks fall to zero and are then stopped
 * and returned to the pool, and stopping all fades every track out. The music volume eases toward
 * desiredVolume at volumeFlow per second.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameSounds
{
	public class MusicManager : MonoBehaviour
	{
		protected static MusicManager _music;
		public static MusicManager music
		{
			get
			{
				return _music;
			}
		}
		
		protected List<GameSoundPlayer> musicPlayers;
		
		public VolumeGroup musicGroup;
		
		public float volume = 1;
		[HideInInspector]
		public float desiredVolume = 1;
		public float volumeFlow = 2;
		
		public float crossFadeTime = 2;
		protected bool stoppingAll;
		
		void Awake()
		{
			AwakeMusic();
		}
		
		protected void AwakeMusic()
		{
			if (_music != null)
			{
				// A duplicate removes only this component, not its game object.
				Destroy(this);
				return;
			}
			
			_music = this;
			
			DontDestroyOnLoad( this );
			
			musicPlayers = new List<GameSoundPlayer>();
			
			if (musicGroup != null)
			{
				musicGroup.LinkDelegate( new BaseDelegate(OnVolumeChange) );
			}
			desiredVolume = volume;
		}
		
		void OnDestroy()
		{
			if (musicGroup != null)
			{
				musicGroup.UnlinkDelegate( new BaseDelegate(OnVolumeChange) );
			}
		}

		/// <summary>
		/// Plays the music.
		/// </summary>
		/// <param name='music'>
		/// The music to play.
		/// </param>
		public static void PlayMusic( GameSound music )
		{
			// Both overloads call through the static instance, so the manager must already exist.
			_music.PlayMusicInternal( music, false );
		}
		
		/// <summary>
		/// Plays the music.
		/// </summary>
		/// <param name='playMusic'>
		/// The music to play.
		/// </param>
		/// <param name="instant">
		/// Is this supposed to happen instantly? Overrides crossfade time when set to true.
		/// </param>
		public static void PlayMusic( GameSound playMusic, bool instant )
		{
			_music.PlayMusicInternal( playMusic, instant );
		}
		
		protected void PlayMusicInternal( GameSound playMusic, bool instant )
		{
			// Stop? No more song!
			if (playMusic == null)
			{
				stoppingAll = true;
				return;
			}
			
			// Already playing?
			if (musicPlayers.Count > 0)
			{
				// The same clip as the newest track does not restart it, but calls off a fade-out.
				if (musicPlayers[0].audioSource.clip == playMusic.soundPlayData.clip)
				{
					stoppingAll = false;
					return;
				}
			}
			
			// No, right? Remove stop while playing
			stoppingAll = false;
			
			// New music
			GameSoundPlayer newPlayer = playMusic.Play();
			// No free player, or no GameSoundManager: the music is dropped.
			if (newPlayer == null)
			{
				return;
			}
			// Music is made non-directional: doppler and panning are off, pan level is 2D, and the
			// distances are huge so the listener's position has no practical effect.
			newPlayer.audioSource.dopplerLevel = 0;
			newPlayer.audioSource.pan = 0;
			newPlayer.audioSource.panLevel = 0;
			newPlayer.audioSource.minDistance = 3.062541e+38f;
			newPlayer.audioSource.maxDistance = float.MaxValue;
			
			// This scaled volume is used when playing instantly; for a crossfade it is reset to 0
			// and faded up toward player.volume.
			newPlayer.audioSource.volume *= volume;
			if (musicGroup != null)
			{
				newPlayer.audioSource.volume *= musicGroup.volume;
			}
			
			musicPlayers.Insert(0, newPlayer);
			
			if (instant || crossFadeTime <= 0)
			{
				while (musicPlayers.Count > 1)
				{
					musicPlayers[1].audioSource.Stop();
					musicPlayers[1].audioSource.loop = false;
					musicPlayers[1].gameObject.SetActive(false);
					musicPlayers.RemoveAt(1);
				}
			}
			else
			{
				// Older tracks stay in the list for MusicUpdate to fade out.
				musicPlayers[0].audioSource.volume = 0;
			}
		}
		
		public static void StopMusic()
		{
			_music.StopMusicInternal( false );
		}
		
		public static void StopMusic( bool instant )
		{
			_music.StopMusicInternal( instant );
		}
		
		protected void StopMusicInternal( bool instant)
		{
			if (instant || crossFadeTime <= 0)
			{
				while (musicPlayers.Count > 0)
				{
					musicPlayers[0].audioSource.Stop();
					musicPlayers[0].audioSource.loop = false;
					musicPlayers[0].gameObject.SetActive(false);
					musicPlayers.RemoveAt(0);
				}
			}
			else
			{
				// MusicUpdate then fades every track out, and a later PlayMusic with the newest
				// clip cancels this.
				stoppingAll = true;
			}
		}
		
		void Update ()
		{
			MusicUpdate();
		}
		
		protected void MusicUpdate()
		{
			// A non-looping track that has ended has freed its player to the pool.
			musicPlayers.RemoveAll(p => p.gameObject.activeSelf == false);
			
			if (volume != desiredVolume)
			{
				// For example, going from 0 to 1 with volumeFlow 2 takes half a second.
				volume = Mathf.MoveTowards(volume, desiredVolume, volumeFlow * Time.deltaTime);
				OnVolumeChange();
			}
			
			if (crossFadeTime > 0 && musicPlayers.Count > 0)
			{
				if (stoppingAll == false)
				{
					float destinationVolume = musicPlayers[0].volume * volume;
					if (musicGroup != null)
					{
						destinationVolume *= musicGroup.volume;
					}
					
					if (musicPlayers[0].audioSource.volume < destinationVolume)
					{
						// The rise per second is the target divided by crossFadeTime: a target of
						// 0.8 with crossFadeTime 2 climbs 0.4 per second and arrives in 2 seconds.
						float inc = destinationVolume / crossFadeTime * Time.deltaTime;
						musicPlayers[0].audioSource.volume = Mathf.Min( musicPlayers[0].audioSource.volume + inc, destinationVolume );
					}
				}
				
				// The newest track is spared from fading unless everything is stopping.
				int minIndex = 1;
				if (stoppingAll)
				{
					minIndex = 0;
				}
				
				for (int i = minIndex; i < musicPlayers.Count; i++)
				{
					// The fade step uses base volume times music volume but leaves out the group
					// volume, so with a group below 1 a track empties sooner than crossFadeTime.
					float decVol = musicPlayers[i].volume * volume / crossFadeTime * Time.deltaTime;
					musicPlayers[i].audioSource.volume = Mathf.Max(musicPlayers[i].audioSource.volume - decVol, 0);
					if (musicPlayers[i].audioSource.volume <= 0)
					{
						musicPlayers[i].audioSource.Stop();
						musicPlayers[i].audioSource.loop = false;
						musicPlayers[i].gameObject.SetActive(false);
						musicPlayers.RemoveAt(i);
						// The index steps back after removal so the track that has moved into this
						// slot is not skipped.
						i--;
					}
				}
			}
		}
		
		protected void OnVolumeChange()
		{
			float groupVolume = 1;
			if (musicGroup != null)
			{
				groupVolume = musicGroup.volume;
			}
			
			for (int i = 0; i < musicPlayers.Count; i++)
			{
				musicPlayers[i].audioSource.volume = musicPlayers[i].volume * volume * groupVolume;
			}
		}
	}
}
