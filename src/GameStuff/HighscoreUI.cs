/*
 * Shows a high score: a negative gameModeHighscore reads the active mode, otherwise the mode at
 * that index, and an invalid index shows "0". It refreshes at start and on each BaseGame setup.
 */
using UnityEngine;

namespace GameStuff
{
	public class HighscoreUI : MonoBehaviour
	{
		public SpriteText highscoreText;

		public int gameModeHighscore = -1;

		private void Start()
		{
			if (BaseGame.baseGame != null)
			{
				BaseGame.baseGame.onSetupDelegate += UpdateHighscoreUI;
			}
			UpdateHighscoreUI();
		}

		protected void UpdateHighscoreUI()
		{
			string highscoreString = "0";
			if (gameModeHighscore < 0)
			{
				highscoreString = "" + BaseMetaGame.GetHighScore();
			}
			else if (BaseMetaGame.metaGame != null)
			{
				BaseMetaGameMode mode = BaseMetaGame.metaGame.GetGameMode(gameModeHighscore);
				if (mode != null)
				{
					highscoreString = "" + mode.GetHighScore();
				}
			}

			highscoreText.text = highscoreString;
		}
	}
}
