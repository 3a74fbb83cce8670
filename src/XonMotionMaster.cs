/*
 * Runs timed speed multipliers for the player and all enemies. Each duration counts down per
 * unpaused frame, and the multiplier goes back to 1 when it runs out. A non-positive duration is
 * never counted down, so its multiplier holds until CancelEffects or a new call.
 */
using UnityEngine;

public class XonMotionMaster : MonoBehaviour
{
	protected float playerDurationLeft;
	protected float enemyDurationLeft;
	protected BaseDelegate prepRevert;
	protected float prepTime;
	
	public void SpeedUpPlayer(float duration, float mult)
	{
		playerDurationLeft = duration;
		XonGame.player.motion.speedMultiplier = mult;
	}
	public void SlowDownEnemies(float duration, float mult, BaseDelegate prepRevert = null, float prepTime = 0)
	{
		enemyDurationLeft = duration;
		foreach(XonEnemy en in XonGame.enemySpawner.enemies)
		{
			en.speedMultiplier = mult;
		}
		this.prepRevert = prepRevert;
		this.prepTime = prepTime;
	}
	public void CancelEffects()
	{
		foreach(XonEnemy en in XonGame.enemySpawner.enemies)
		{
			en.speedMultiplier = 1;
		}
		XonGame.player.motion.speedMultiplier = 1;
		enemyDurationLeft = 0;
		playerDurationLeft = 0;
	}
	
	private void Update()
	{
		MotionMasterUpdate();
	}
	protected void MotionMasterUpdate()
	{
		if(XonGame.game.paused)
		{
			return;
		}
		
		if(playerDurationLeft > 0)
		{
			playerDurationLeft -= Time.deltaTime;
			if(playerDurationLeft <= 0)
			{
				XonGame.player.motion.speedMultiplier = 1;
			}
		}
		if(enemyDurationLeft > 0)
		{
			enemyDurationLeft -= Time.deltaTime;
			// Fires the optional callback once, when the remaining time drops to prepTime;
			// duration 5 with prepTime 1 fires it about 4 seconds in.
			if(enemyDurationLeft <= prepTime && prepRevert != null)
			{
				prepRevert();
				prepRevert = null;
			}
			
			if(enemyDurationLeft <= 0)
			{
				foreach(XonEnemy en in XonGame.enemySpawner.enemies)
				{
					en.speedMultiplier = 1;
				}
			}
		}
	}
}
