/*
 * Maps a button release to one BaseGame state call, chosen by the serialized gameStateChange.
 */
using UnityEngine;

namespace GameStuff
{
	public class GameButton : Buttons2D.Button2DResponse
	{
		public BaseGame.GameStateChange gameStateChange;

		public override void OnLeftClickUp()
		{
			// Calls pass through BaseGame's own guards, so a defeat pressed while paused is queued
			// until unpause; none does nothing.
			switch(gameStateChange)
			{
				case BaseGame.GameStateChange.start: BaseGame.baseGame.StartGame(); break;
				case BaseGame.GameStateChange.pause: BaseGame.baseGame.PauseGame(); break;
				case BaseGame.GameStateChange.unpause: BaseGame.baseGame.UnpauseGame(); break;
				case BaseGame.GameStateChange.pauseToggle: BaseGame.baseGame.TogglePauseGame(); break;
				case BaseGame.GameStateChange.restart: BaseGame.baseGame.RestartGame(); break;
				case BaseGame.GameStateChange.defeat: BaseGame.baseGame.Defeat(); break;
				case BaseGame.GameStateChange.victory: BaseGame.baseGame.Victory(); break;
				case BaseGame.GameStateChange.quit: BaseGame.baseGame.QuitGame(); break;
				case BaseGame.GameStateChange.next: BaseGame.baseGame.NextGame(); break;
			}
		}
	}
}
