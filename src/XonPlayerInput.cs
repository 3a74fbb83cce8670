/*
 * Permits player input only while the game is in progress and unpaused.
 */
using UnityEngine;
using TiledGame;

public class XonPlayerInput : TiledPlayerInput
{
	public override bool InputAllowed()
	{
		return XonGame.game.status == GameStatus.inProgress && XonGame.game.paused == false;
	}
}
