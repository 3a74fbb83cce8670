using UnityEngine;
using System.Collections.Generic;
using GameStuff;

public class XonGameLives : MonoBehaviour
{
	public List<SpriteText> lifeText;
	
	private void Start()
	{
		UpdateShow(BaseMetaGame.GetGameModeType<GameMode_Mitarix>());
	}
	
	/// <summary>
	/// Only acts during play. Without a GameMode_Mitarix or with no lives left, the game is lost;
	/// otherwise the player respawns at tile (0,0).
	/// </summary>
	public void PlayerDeath()
	{
		if(BaseGame.baseGame.status == GameStatus.inProgress)
		{
			GameMode_Mitarix sammode = BaseMetaGame.GetGameModeType<GameMode_Mitarix>();
			if(sammode != null && sammode.LoseLife())
			{
				XonGame.player.Respawn(0, 0);
			}
			else
			{
				XonGame.game.Defeat();
			}
			UpdateShow(sammode);
		}
	}
	
	protected void UpdateShow(GameMode_Mitarix mode)
	{
		string show = "0";
		if(mode != null)
		{
			show = string.Empty + mode.lives;
		}
		for(int i = 0; i < lifeText.Count; i++)
		{
			lifeText[i].text = show;
		}
	}
}
