/*
 * On its first frame, asks the level manager to initialise its current level.
 */
using UnityEngine;

namespace GameLevels
{
	public class LevelInitr : MonoBehaviour
	{
		void Start() 
		{
			LevelManager.manager.InitLevel();
		}
	}
}
