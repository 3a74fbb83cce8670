/*
 * Defines the storage calls the level manager makes: loading state onto the level list, and saving
 * plays, unlocks and playthroughs by level index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLevels
{
	public abstract class LevelPersistence : MonoBehaviour
	{
		public abstract void LoadData(List<Level> levels);
		public abstract void SaveLevelPlaythrough( int levelNum, Level level, LevelPlaythrough playthrough );
		public abstract void SaveLevelUnlocking( int levelNum, Level level);
		public abstract void SaveLevelPlayed( int levelNum, Level level);
	}
}
