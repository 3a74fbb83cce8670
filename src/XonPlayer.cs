/*
 * Tracks the player's death and timed super mode. Death stops motion, ends super mode, resets
 * speed effects and stops the power-up displays. When the death animation finishes, the lives
 * component either respawns the player or ends the game. Super mode counts down each unpaused
 * frame and warns once. While it runs, KilledByEnemy destroys the enemy for score instead of
 * killing the player.
 */
using UnityEngine;
using GameSounds;

public class XonPlayer : MonoBehaviour
{
	[HideInInspector]
	public XonPlayerMotion motion;
	public GameSound deathSound;
	public GameSound superStartSound;
	public GameSound superEndSound;
	
	public int normalCollisionSize;
	public int superCollisionSize;
	public CircleCollider2D playerCollider;
	
	protected XonPlayerVisuals visuals;
	public float safeZoneDistance;
	protected bool dead;
	public bool isDead
	{
		get
		{
			return dead;
		}
	}
	
	public bool isSuper
	{
		get
		{
			return superMode;
		}
	}
	
	protected float superModeDuration;
	protected bool superMode;
	public float superModeWarnTime;
	protected bool superModeWarned;
	
	private void Awake()
	{
		AwakePlayer();
	}
	protected void AwakePlayer()
	{
		motion = gameObject.GetComponent<XonPlayerMotion>();
		visuals = gameObject.GetComponent<XonPlayerVisuals>();
	}
	
	public void Death()
	{
		// The flag makes repeat calls do nothing until Respawn clears it.
		if(dead == false)
		{
			dead = true;
			motion.EndMotion();
			// Either call starts the death animation; only a super mode that runs plays its end sound.
			if(superMode)
			{
				EndSuperMode();
			}
			else
			{
				visuals.UpdateVisuals();
			}
			if(deathSound != null)
			{
				deathSound.Play();
			}
			
			XonGame.motionMaster.CancelEffects();
			XonGame.powerupEffects.StopFadeEdge();
			XonGame.powerupSpawner.powerupShower.StopShow();
		}
	}
	public void KilledByEnemy(XonEnemy enemyObj)
	{
		if(superMode)
		{
			enemyObj.Death();
			XonGame.scorePopups.AddScore(enemyObj.score, enemyObj.transform.position);
		}
		else
		{
			Death();
		}
	}
	public void DeathAnimComplete()
	{
		XonGame.lives.PlayerDeath();
	}
	public void Respawn(int x, int y)
	{
		motion.ResetAtPosition(x, y);
		dead = false;
		visuals.UpdateVisuals();
		
		// Living enemies inside the safe zone are killed and restarted through respawn.
		foreach(XonEnemy en in XonGame.enemySpawner.enemies)
		{
			if(!en.dead && en.InPlayerSafeZone())
			{
				en.Death();
				en.StartRespawn();
			}
		}
	}
	
	public void StartSuperMode(float duration)
	{
		superMode = true;
		superModeWarned = false;
		superModeDuration = duration;
		visuals.UpdateVisuals();
		if(superStartSound != null)
		{
			superStartSound.Play();
		}
		visuals.ForceUpdate();
		visuals.WarningFlash();
		
		// EndSuperMode restores normalCollisionSize.
		playerCollider.radius = superCollisionSize;
	}
	
	private void Update()
	{
		SuperModeUpdate();
	}
	protected void SuperModeUpdate()
	{
		if(superMode && XonGame.game.paused == false)
		{
			superModeDuration -= Time.deltaTime;
			// Warns once per super mode; duration 10 with superModeWarnTime 3 warns about 7
			// seconds in. StartSuperMode resets the flag.
			if(!superModeWarned && superModeDuration <= superModeWarnTime)
			{
				visuals.StartSuperWarning();
				superModeWarned = true;
			}
			
			if(superModeDuration <= 0)
			{
				EndSuperMode();
			}
		}
	}
	protected void EndSuperMode()
	{
		superMode = false;
		visuals.UpdateVisuals();
		if(superEndSound != null)
		{
			superEndSound.Play();
		}
		visuals.ForceUpdate();
		
		playerCollider.radius = normalCollisionSize;
	}
}
