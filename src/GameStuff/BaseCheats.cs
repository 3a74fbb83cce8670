/*
 * While cheats are enabled and left shift is held, keys trigger victory, wipe all PlayerPrefs, or
 * mark every level unlocked and all but the last completed. Subclasses add keys by overriding
 * CheckCheatsUpdate.
 */
using UnityEngine;

namespace GameStuff
{
	public class BaseCheats : MonoBehaviour
	{
		public bool enableCheats;

		private bool cheating;
		
		void Update()
		{
			CheatUpdate();
		}
		
		protected void CheatUpdate()
		{
			if (!enableCheats)
			{
				return;
			}
			
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				cheating = true;
			}
			
			if (Input.GetKeyUp(KeyCode.LeftShift))
			{
				cheating = false;
			}
			
			if (cheating == true)
			{
				CheckCheatsUpdate();
			}
		}
		
		protected virtual void CheckCheatsUpdate()
		{
			if (Input.GetKeyDown(KeyCode.O) && BaseGame.baseGame != null)
			{
				BaseGame.baseGame.Victory();
			}
			
			if (Input.GetKeyDown(KeyCode.X))
			{
				PlayerPrefs.DeleteAll();
			}
			
			if (Input.GetKeyDown(KeyCode.Q))
			{
				GameLevels.LevelManager man = GameLevels.LevelManager.manager;
				
				for (int i = 0; i < man.levelProxies.Count; i++)
				{
					man.levelProxies[i].unlocked = true;
					if (i < man.levelProxies.Count - 1)
					{
						// Completion goes straight to the level here, so nothing is saved and no
						// unlocking runs.
						man.levelProxies[i].CompleteLevel();
					}
				}
			}
		}
	}
}
