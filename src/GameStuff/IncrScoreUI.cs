/*
 * Keeps IncrValueUI's value equal to BaseGame's score, with the text already showing it at start.
 */
using UnityEngine;

namespace GameStuff
{
	public class IncrScoreUI : IncrValueUI
	{
		private void Start()
		{
			value = BaseGame.baseGame.score;
			showValue = value;
			showFinalValue = showValue;
			showText.text = ""+showFinalValue;

			BaseGame.baseGame.onScoreChange += ScoreChanged;
		}

		protected void ScoreChanged(int change)
		{
			// Reads score instead of the argument, so ForceSetScore's change of 0 still updates.
			value = BaseGame.baseGame.score;
		}
	}
}
