/*
 * Stores each level's progress in PlayerPrefs under keys made of "L", the level's index and a
 * one-letter suffix, and reads them back onto the level proxies at load. Unlock and completion
 * flags are only ever set to true from saved data and are never cleared by it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLevels
{
	public class LevelP_PlayerPrefs : LevelPersistence
	{
		public override void LoadData (List<Level> levels)
		{
			for (int i = 0; i < levels.Count; i++)
			{
				string lp = "L"+i;
				levels[i].played = PlayerPrefs.GetInt(lp+"P", 0);
				
				bool unlocked = PlayerPrefs.GetInt(lp+"L", 0) == 1;
				bool completed = PlayerPrefs.GetInt(lp+"C", 0) == 1;
				
				if (unlocked)
				{
					levels[i].unlocked = true;
				}
				
				if (completed)
				{
					levels[i].completed = true;
				}
				
				int score = PlayerPrefs.GetInt(lp+"S", 0);
				// Only the best score is saved, so each level comes back with a single completed
				// playthrough holding it, which replaces any earlier list. A level with no saved
				// score gets 0.
				LevelPlaythrough playThrough = new LevelPlaythrough();
				playThrough.levelEnd = LevelPlaythrough.LevelEnd.completed;
				playThrough.score = score;
				
				levels[i].playThroughs = new List<LevelPlaythrough>();
				levels[i].playThroughs.Add( playThrough );
			}
		}
		
		public override void SaveLevelPlaythrough (int levelNum, Level level, LevelPlaythrough playthrough)
		{
			string lp = "L"+levelNum;
			LevelPlaythrough highscore = level.HighscorePlaythrough();
			if (highscore != null)
			{
				PlayerPrefs.SetInt(lp+"S", highscore.score);
			}
			
			// A failure on a level not yet completed writes no completion and calls no Save, so its
			// score is only flushed on a later Save.
			if (level.completed)
			{
				PlayerPrefs.SetInt(lp+"C", 1);
				PlayerPrefs.Save();
			}
		}
		
		public override void SaveLevelUnlocking (int levelNum, Level level)
		{
			string lp = "L"+levelNum;
			PlayerPrefs.SetInt(lp+"L", 1);
			PlayerPrefs.Save();
		}
		
		public override void SaveLevelPlayed (int levelNum, Level level)
		{
			string lp = "L"+levelNum;
			PlayerPrefs.SetInt(lp+"P", level.played);
			PlayerPrefs.Save();
		}
	}
}
