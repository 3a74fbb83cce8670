/*
 * Fills an end-of-round panel with time, score, high score and progress and plays an end sound,
 * driven by BaseGame's setup, victory and defeat delegates. updateOn picks which endings update
 * it, and a delayed sound is counted down in Update.
 */
using UnityEngine;

namespace GameStuff
{
	public class EndGamePopup : MonoBehaviour
	{
		public SpriteText timeText;
		public SpriteText scoreText;
		public SpriteText highscoreText;
		public SpriteText progressionIndexText;

		public enum UpdateOn { both, victory, defeat }
		public UpdateOn updateOn;

		public Activators.Activation onResetHighscoreRecord;
		public Activators.Activation onHighscoreRecord;

		public GameSounds.GameSound playOnEnd;
		public float soundDelay;
		protected float soundDelayLeft;

		//Inits the whole thing
		private void Awake()
		{
			// Needs BaseGame.baseGame already set by BaseGame's Awake. Defeat callbacks also fire
			// when a running game is restarted or quit, since those paths call OnDefeat.
			BaseGame.baseGame.onSetupDelegate += SetupCallback;
			BaseGame.baseGame.onVictoryDelegate += VictoryCallback;
			BaseGame.baseGame.onDefeatDelegate += DefeatCallback;
		}

		/**		In game response functions
		*
		*/
		protected void SetupCallback()
		{
			if (progressionIndexText != null)
			{
				progressionIndexText.text = "" + (BaseMetaGame.GetMetaProgressIndex()+1);
			}
		}

		protected void VictoryCallback()
		{
			if (updateOn != UpdateOn.defeat)
			{
				EndGame();

				EndGameVictory();
			}
		}

		protected void DefeatCallback()
		{
			if (updateOn != UpdateOn.victory)
			{
				EndGame();

				EndGameDefeat();
			}
		}

		protected virtual void EndGame()
		{
			//Set the ending onscreen & do the highscore

			if (timeText != null)
			{
				timeText.text = "+"+GameUtility.TimeString(GameStuff.BaseGame.baseGame.gameTime, true);
			}
			if (scoreText != null)
			{
				scoreText.text = "+"+GameStuff.BaseGame.baseGame.score;
			}
			if (highscoreText != null)
			{
				highscoreText.text = ""+BaseMetaGame.GetHighScore();
			}

			// Runs on every ending, before EndGameVictory may activate onHighscoreRecord.
			onResetHighscoreRecord.Activate();

			// A positive delay is counted down in Update: with 0.5, the sound plays on the first
			// frame where the summed frame times reach 0.5.
			if (soundDelay > 0f)
			{
				soundDelayLeft = soundDelay;
			}
			else
			{
				PlaySound();
			}
		}

		protected virtual void EndGameVictory()
		{
			GameMode_ScoreRun mode = BaseMetaGame.GetGameModeType<GameMode_ScoreRun>();
			// Runs from onVictoryDelegate, before VictoryGameplay banks the score, so it compares the
			// mode's meta score with the high score recorded before this win.
			if (mode != null && mode.GetMetaScore(true) > BaseMetaGame.GetHighScore())
			{
				onHighscoreRecord.Activate();
			}
		}

		protected virtual void EndGameDefeat()
		{
		}

		private void Update()
		{
			if (soundDelayLeft > 0f)
			{
				soundDelayLeft -= Time.deltaTime;
				if (soundDelayLeft <= 0f)
				{
					PlaySound();
				}
			}
		}

		protected virtual void PlaySound()
		{
			if (playOnEnd != null)
			{
				playOnEnd.Play();
			}
		}
	}
}
