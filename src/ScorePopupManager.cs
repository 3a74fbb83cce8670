/*
 * Adds score to the running game, then spawns a pooled popup showing the amount the game hands
 * back.
 */
using UnityEngine;

public class ScorePopupManager : ObjectPool {
	public void AddScore(int score, Vector3 position) 
	{
		score = GameStuff.BaseGame.baseGame.AddScore(score);
		ShowScorePopup(score, position);
	}
	
	public void ShowScorePopup(int score, Vector3 position) 
	{
		if (score != 0) {
			ScorePopup popup = (ScorePopup) CreatePoolObject();
			
			popup.InitScore(score, position);
		}
	}
}
