/*
 * Shows the current level's one-based position in a sprite text when the object wakes, zero-padded
 * to two digits.
 */
using UnityEngine;

namespace GameLevels
{
	public class LevelIndicator : MonoBehaviour
	{
		public SpriteText levelText;
		
		void Awake()
		{
			LevelManager man = LevelManager.manager;
			
			int level = man.GetLevelNum(man.currentLevel) + 1;
			if (level < 10)
			{
				levelText.text = "0" + level;
			}
			else
			{
				levelText.text = string.Empty + level;
			}
		}
	}
}
