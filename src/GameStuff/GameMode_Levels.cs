/*
 * A game mode that plays a sequence of levels held by GameLevels.LevelManager, turning gameplay
 * events into level completion, failure and restarts and reading progress and high score from the
 * current level. After a round it starts the next playable level or returns to the starting scene,
 * and flags a completion announcement when the last level is beaten.
 */
using UnityEngine;

namespace GameStuff
{
	public class GameMode_Levels : BaseMetaGameMode
	{
		public bool keepLevelManager = true;

		protected override void OnExitGameMode()
		{
			if (!keepLevelManager)
			{
				GameObject.Destroy(GameLevels.LevelManager.manager.gameObject);
			}
		}
	
		/**		All helper functions
		*
		*/

		public override int GetMetaProgressIndex()
		{
			return GameLevels.LevelManager.manager.GetLevelNum(GameLevels.LevelManager.manager.currentLevel) + 1;
		}

		public override int GetHighScore() 
		{
			GameLevels.LevelPlaythrough highest = GameLevels.LevelManager.manager.currentLevel.HighscorePlaythrough();
			if (highest != null)
			{
				return highest.score;
			}
			return 0;
		}

		/**		Event functions
		*
		*/

		public override void SetupGameplay()
		{
			//load up the next level
			GameLevels.LevelManager.manager.InitLevel();
		}

		public override void StartedGameplay()
		{
			
		}

		public override void VictoryGameplay()
		{
			GameLevels.LevelManager manager = GameLevels.LevelManager.manager;
			// Checked before CompleteCurrentLevel so the count excludes this level: with 10
			// levels, 9 completed and this one not yet, the win finishes the set; replaying a
			// completed level never announces.
			if (!manager.currentLevel.completed)
			{
				int comp = manager.GetCompletedCount();
				if (comp == manager.levelProxies.Count-1)
				{
					//We just beat the last one!
					announceGameCompletion = true;
				}
			}
			manager.CompleteCurrentLevel();
		}

		public override void DefeatedGameplay()
		{
			// Also reached when a running game is restarted or quit, through BaseGame's OnDefeat.
			GameLevels.LevelManager.manager.FailCurrentLevel();
		}

		public override void RestartedGameplay()
		{
			GameLevels.LevelManager.manager.CurrentLevelRestarted();
		}
		
		public override void QuitGameplay()
		{
			Application.LoadLevel(startingModeScene);
		}

		public override void NextGameplay()
		{
			GameLevels.LevelManager manager = GameLevels.LevelManager.manager;
			GameLevels.Level next = manager.GetNextLevel();
			if (next != null && next.IsPlayable())
			{
				manager.StartLevel(next);
			}
			else
			{
				//if next is null, check to see if we beat our last and announce
				if (next == null && manager.GetCompletedCount() == manager.levelProxies.Count)
				{
					announceGameCompletion = true;
				}

				Application.LoadLevel(startingModeScene);
			}
		}

		//FOR TESTING!!!
		private bool cheating = false;
		/// <summary>
		/// Holding left shift enables test keys: O forces a victory, X deletes all PlayerPrefs, Q
		/// unlocks every level and completes all but the last.
		/// </summary>
		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				cheating = true;
			}
			if (Input.GetKeyUp(KeyCode.LeftShift))
			{
				cheating = false;
			}
			
			if (cheating)
			{
				if ((Input.GetKeyDown(KeyCode.O)) && BaseGame.baseGame != null)
				{
					GameStuff.BaseGame.baseGame.Victory();
				}
				if (Input.GetKeyDown(KeyCode.X))
				{
					PlayerPrefs.DeleteAll();
				}
				if (Input.GetKeyDown(KeyCode.Q))
				{
					//UNLOCK ALL
					GameLevels.LevelManager manager = GameLevels.LevelManager.manager;
					for (int i=0; i<manager.levelProxies.Count; i++)
					{
						GameLevels.Level proxy = manager.levelProxies[i];
						proxy.unlocked = true;
						if (i<manager.levelProxies.Count-1)
						{
							proxy.CompleteLevel();
						}
					}
				}
			}
		}
	}
}
