/*
 * Once the button's activation completes, starts the game mode at gameModeIndex, or exits the
 * current mode when the index is out of range, such as -1.
 */
using UnityEngine;

namespace GameStuff
{
	public class GameModeButton : Buttons2D.Button2DR_Activator
	{
		public int gameModeIndex;

		protected override void OnActivationComplete(Activators.Activator activator)
		{
			base.OnActivationComplete(activator);
			if (gameModeIndex >= 0 && gameModeIndex < BaseMetaGame.metaGame.gameModeCount)
			{
				BaseMetaGame.metaGame.StartGameMode(gameModeIndex);
			}
			else
			{
				BaseMetaGame.metaGame.ExitGameMode();
			}
		}
	}
}
