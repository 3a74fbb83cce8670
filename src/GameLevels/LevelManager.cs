/*
 * Keeps one persistent level manager that copies each configured level into a proxy, loads saved
 * progress onto those proxies, and routes starting, restarting, completing and failing levels
 * through them. A level's number is its position in the proxy list, so saved keys and shown
 * numbers both depend on that order. Each progress change is passed, with that index, to the
 * optional persistence component. The current and last level fields track what is being played,
 * and starting a menu clears the current level.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLevels
{
	public class LevelManager : MonoBehaviour
	{
		public static LevelManager manager;
		
		public List<LevelBase> menuData;
		public List<Level> levelData;
		[HideInInspector]
		public List<Level> levelProxies;
		
		public PlatformType usePlatformType;
		public bool unlockByCompletion;
		
		protected int menuIndex;
		
		public Level lastLevel;
		public Level currentLevel;
		
		public LevelPersistence persistence;
		
		
		void Awake()
		{
			if (manager == null)
			{
				manager = this;
				
				// The proxies must exist before LoadData runs, since saved state is written onto
				// them.
				CreateLevelProxies();
				LoadData();
				
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				// A second manager destroys itself, so the static reference keeps pointing to the
				// first one.
				Destroy(gameObject);
			}
		}
		
		
		protected void CreateLevelProxies()
		{
			levelProxies = new List<Level>();
			Transform trans = transform;
			foreach (Level lvl in levelData)
			{
				// Each proxy is a copy parented under the manager, so it is carried across scene
				// loads with it, and play state is kept on the copy rather than on the configured
				// level.
				GameObject newLvlProx = (GameObject)Instantiate(lvl.gameObject, trans.position, trans.rotation);
				Level lvlProx = newLvlProx.GetComponent<Level>();
				
				newLvlProx.transform.parent = trans;
				
				levelProxies.Add( lvlProx );
			}
		}
		
		protected void LoadData()
		{
			if (persistence != null)
			{
				persistence.LoadData(levelProxies);
			}
		}
		
		public int GetLevelNum( Level lvl )
		{
			// Returns -1 for a level that is not a proxy, such as an entry of levelData;
			// LevelIndicator then adds 1 and shows "00".
			return levelProxies.IndexOf( lvl );
		}
		
		public Level GetLevel( int num )
		{
			if (num >= 0 && num < levelProxies.Count)
			{
				return levelProxies[num];
			}
			
			return null;
		}
		
		public Level GetNextLevel()
		{
			if (currentLevel != null)
			{
				// At the last level this index equals Count, so GetLevel returns null.
				int nextLevel = levelProxies.IndexOf( currentLevel ) + 1;
				return GetLevel( nextLevel );
			}
			
			return null;
		}
		
		public void StartLevel( Level startLevel )
		{
			// A level becomes current and has its play recorded only if its own StartLevel returns
			// true.
			if (startLevel.StartLevel( usePlatformType ))
			{
				if (currentLevel != null)
				{
					lastLevel = currentLevel;
				}
				
				currentLevel = startLevel;
				
				if (persistence != null)
				{
					persistence.SaveLevelPlayed(levelProxies.IndexOf(startLevel), startLevel);
				}
			}
		}
		
		public void InitLevel()
		{
			if (currentLevel != null)
			{
				currentLevel.InitLevel();
			}
		}
		
		public void CurrentLevelRestarted()
		{
			LevelRestarted( currentLevel);
		}
		
		public void LevelRestarted( Level level )
		{
			if (level != null)
			{
				level.LevelRestarted();
			}
		}
		
		public int GetCompletedCount()
		{
			int count = 0;
			for (int i = 0; i < levelProxies.Count; i++)
			{
				if (levelProxies[i].completed)
				{
					count++;
				}
			}
			return count;
		}		
		
		public LevelPlaythrough CompleteCurrentLevel()
		{
			return CompleteLevel( currentLevel );
		}
		
		public LevelPlaythrough CompleteLevel( Level level )
		{
			if (level != null)
			{
				// Unlocking runs before level.CompleteLevel because TryUnlockNext acts only while
				// the completed flag is still false, that is, on the first completion.
				TryUnlockNext( level );
				
				LevelPlaythrough playthrough = level.CompleteLevel();
				
				// Save Completion
				if (persistence != null)
				{
					persistence.SaveLevelPlaythrough(levelProxies.IndexOf(level), level, playthrough
					);
				}
				
				return playthrough;
			}
			return null;
		}
		
		public LevelPlaythrough FailCurrentLevel()
		{
			return FailLevel( currentLevel );
		}
		
		public LevelPlaythrough FailLevel( Level level )
		{
			if (level != null)
			{
				LevelPlaythrough playthrough = level.FailLevel();
				
				if (persistence != null)
				{
					
					persistence.SaveLevelPlaythrough(levelProxies.IndexOf(level), level, playthrough
					);
				}
				
				return playthrough;
			}
			
			return null;
		}
		
		public void TryUnlockNext( Level completed )
		{
			// Each of the unlockCount passes unlocks the first still-locked proxy in list order,
			// not the level after this one: with unlockCount 2 and only level 0 unlocked, levels 1
			// and 2 open. A pass finds nothing once all are unlocked.
			if (completed.completed == false && completed.unlockCount > 0)
			{
				for (int m = completed.unlockCount, i = 0; i < m; i++)
				{
					for (int x = 0; x < levelProxies.Count; x++)
					{
						Level lvl = levelProxies[x];
						if (lvl.unlocked == false)
						{
							lvl.UnlockLevel();
							
							// Save Unlocking
							if (persistence != null)
							{
								persistence.SaveLevelUnlocking(x, lvl);
							}
							
							break;
						}
					}
				}
			}
		}	
		
		/// <summary>
		/// Returns the first unlocked level that is not completed; if every unlocked level is
		/// completed, it returns the last unlocked one; and if none is unlocked, it returns null.
		/// </summary>
		public Level FindContinueLevel()
		{
			Level last = null;
			foreach (Level lvl in levelProxies)
			{
				if (lvl.unlocked)
				{
					last = lvl;
					if (lvl.completed == false)
					{
						break;
					}
				}
			}
			
			return last;
		}
		
		public int GetTotalScore()
		{
			int total = 0;
			foreach (Level lvl in levelProxies)
			{
				// Each level adds only its highscore playthrough's score, and a level without one
				// adds nothing.
				LevelPlaythrough playthrough = lvl.HighscorePlaythrough();
				if (playthrough != null)
				{
					total += playthrough.score;
				}
			}
			
			return total;
		}
		
		public void StartMenu( int index )
		{
			if (currentLevel != null)
			{
				lastLevel = currentLevel;
			}
			// With no current level, CompleteCurrentLevel and FailCurrentLevel return null while a
			// menu is shown.
			currentLevel = null;
			
			if (index >= 0 && index < menuData.Count)
			{
				// The index is stored only when it is valid, so StartLastMenu replays the last
				// valid menu, or menu 0 if none was started.
				menuIndex = index;
				menuData[menuIndex].StartLevel( usePlatformType );
			}
		}
		
		public void StartLastMenu()
		{
			// Unlike StartMenu, this leaves currentLevel and lastLevel unchanged.
			menuData[menuIndex].StartLevel( usePlatformType );
		}
	}
}
