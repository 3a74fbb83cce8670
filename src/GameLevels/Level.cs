using UnityEngine;
using System.Collections.Generic;

namespace GameLevels
{
	/// <summary>
	/// A playable level and its progress. LevelManager works on clones (proxies) of these, and the
	/// persistence classes save and load the progress; nothing here is saved.
	/// </summary>
	public class Level : LevelBase
	{
		/// <summary>
		/// How many times the level was started.
		/// </summary>
		public int played;
		public bool unlocked;
		public bool completed;
		
		/// <summary>
		/// How many locked levels the first completion unlocks (LevelManager.TryUnlockNext).
		/// </summary>
		public int unlockCount;
		
		/// <summary>
		/// Created here: LevelPlaythrough is not serializable, so Unity's serializer leaves this
		/// list alone.
		/// </summary>
		public List<LevelPlaythrough> playThroughs = new List<LevelPlaythrough>();
		
		protected float playStartRealTime;
		protected float playStartGameTime;
		
		public bool IsPlayable()
		{
			return unlocked;
		}
		
		/// <summary>
		/// Only a playable level starts; a start counts as a play.
		/// </summary>
		public override bool StartLevel(PlatformType platform)
		{
			if (!IsPlayable())
			{
				return false;
			}
			
			played++;
			return base.StartLevel(platform);
		}
		
		/// <summary>
		/// Runs when the level's scene sets up, and marks the start of a play.
		/// </summary>
		public virtual void InitLevel()
		{
			MarkPlayStart();
		}
		
		public void LevelRestarted()
		{
			MarkPlayStart();
		}
		
		protected void MarkPlayStart()
		{
			playStartRealTime = Time.realtimeSinceStartup;
			playStartGameTime = Time.time;
		}
		
		public void UnlockLevel()
		{
			unlocked = true;
		}
		
		public LevelPlaythrough CompleteLevel()
		{
			completed = true;
			return EndPlay(LevelPlaythrough.LevelEnd.completed);
		}
		
		/// <summary>
		/// Records a defeat; completed stays as it was.
		/// </summary>
		public LevelPlaythrough FailLevel()
		{
			return EndPlay(LevelPlaythrough.LevelEnd.defeat);
		}
		
		/// <summary>
		/// Keeps a playthrough with the round's score (0 with no game running, as for the cheats in
		/// a menu) and the real and game time since the play started.
		/// </summary>
		protected LevelPlaythrough EndPlay(LevelPlaythrough.LevelEnd levelEnd)
		{
			LevelPlaythrough playthrough = new LevelPlaythrough();
			playthrough.levelEnd = levelEnd;
			if (GameStuff.BaseGame.baseGame != null)
			{
				playthrough.score = GameStuff.BaseGame.baseGame.score;
			}
			playthrough.realTime = Time.realtimeSinceStartup - playStartRealTime;
			playthrough.gameTime = Time.time - playStartGameTime;
			
			playThroughs.Add(playthrough);
			return playthrough;
		}
		
		/// <summary>
		/// The playthrough with the best score (the first of equals), or null when there is none.
		/// </summary>
		public LevelPlaythrough HighscorePlaythrough()
		{
			LevelPlaythrough best = null;
			foreach (LevelPlaythrough playthrough in playThroughs)
			{
				if (best == null || playthrough.score > best.score)
				{
					best = playthrough;
				}
			}
			return best;
		}
	}
}
