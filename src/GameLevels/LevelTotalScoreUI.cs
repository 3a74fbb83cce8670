/*
 * On start, shows the sum of every level's highscore in a sprite text.
 */
using UnityEngine;

namespace GameLevels
{
	public class LevelTotalScoreUI : MonoBehaviour
	{
		public SpriteText totalScoreText;
		
		void Start () 
		{
			ShowTotalScore();
		}
		
		public virtual void ShowTotalScore()
		{
			totalScoreText.text = string.Empty + LevelManager.manager.GetTotalScore();
		}
	}
}
