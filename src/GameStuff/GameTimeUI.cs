/*
 * Writes BaseGame's elapsed time into a text every frame, formatted by GameUtility.TimeString.
 */
using UnityEngine;

namespace GameStuff
{
	public class GameTimeUI : MonoBehaviour
	{
		public SpriteText showText;

		public bool twoDigitMinutes;

		private void Update()
		{
			showText.text = GameUtility.TimeString(BaseGame.baseGame.gameTime, twoDigitMinutes);
		}
	}
}
