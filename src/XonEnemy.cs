using UnityEngine;


public class XonEnemy : MonoBehaviour
{
	public float deathTime;
	protected float deathTimer;

	public GameSounds.GameSound deathSound;
	public GameSounds.GameSound hiddenRespawnSound;

	/// <summary>
	/// Visuals are used in Awake paths, so this must be assigned before the enemy wakes.
	/// </summary>
	public MitarixEnemyVisuals visuals; // includes animator-interfaces
	
	// overall logistics
	protected Transform myTransform;

	[HideInInspector]
	public bool dead;
	[HideInInspector]
	public bool respawning;
	public float respawnTime;
	protected float respawnTimer;

	public Transform respawnHop; // when respawing, will hop up at one end of the path
	protected Vector3 targetRespawnPos;
	protected float respawnMoveSpeed;
	public float respawnHopHeight;
	
	public int score; // the score for destroying it - so when dead, gamemode is notified

	public float speedMultiplier = 1.0f; // so, with cheats and similar, you can turn off enemies and similar things to a certain extent

	protected XonFillInhibitor[] inhib;
	protected bool initInhib;
	protected XonFillInhibitor[] inhibitor
	{
		get
		{
			// Children are looked up once and cached, so inhibitors added later are missed.
			if (!initInhib)
			{
				inhib = gameObject.GetComponentsInChildren<XonFillInhibitor>();
				initInhib = true;
			}

			return inhib;
		}

	}

	protected bool silenceDeath; // hide/show it, no sound:)
	protected bool hiddenRespawn;

	public void HideEnemy()
	{
		visuals.HideVisuals();
		// -1000 on x is the off-field parking spot, matching the failed respawn marker.
		myTransform.position = new Vector3( -1000, 0, 0);
		
		silenceDeath = true; // this is just a window to make sure it doesn't playsounds
		hiddenRespawn = true;
		Death(); // kinda a workaround, lol, since it basically just puts it into limbo
		// Only affects the sound in the Death call above; hiddenRespawn stays set until the next
		// respawn starts.
		silenceDeath = false; // in case it's re-used :x;p

	}

	public virtual void Death()
	{
		// Repeated deaths are ignored, so the timer is not reset by a second hit.
		if (!dead)
		{
			deathTimer = deathTime;
			dead = true;
			if (deathSound != null && !silenceDeath)
				deathSound.Play();

			visuals.SetShowDead();
			
			// Inhibitors are turned off while dead and turned back on in FinishRespawn.
			foreach(XonFillInhibitor fill in inhibitor)
				fill.allowInhibit = false;
		}
	}

	void Update()
	{
		RespawnUpdate();
	}
	
	protected void RespawnUpdate() 
	{
		// respawning
		if (dead)
		{
			if (!respawning)
			{
				// The death timer pauses while spawning or enemy motion is not allowed.
				if (AllowSpawning() && XonGame.game.AllowEnemyMotion())
				{
					if (deathTimer > 0)
					{
						deathTimer -= Time.deltaTime;
					}
					if (deathTimer <= 0)
					{
						StartRespawn();
					}
				}
			}
			else
			{
				respawnTimer -= Time.deltaTime;
				if (respawnTimer <= 0)
				{
					// Position is still moved after finishing; by then it sits at the target, so
					// the move does nothing.
					FinishRespawn();
				}
				myTransform.position = Vector3.MoveTowards(myTransform.position, targetRespawnPos, respawnMoveSpeed * Time.deltaTime);
                if (respawnHop != null)
                {
                    // Goes from 0 up to 1 at mid-respawn and back to 0, giving a single hop arc.
                    float sin = Mathf.Sin(Mathf.PI * (respawnTimer / respawnTime));
                    if (sin < 0) sin = 0;
                    Vector3 pos = respawnHop.localPosition;
                    pos.y = sin * respawnHopHeight;
                    respawnHop.localPosition = pos;
                }
			}
		}
	}
	
	// go from "respawning" to "respawned" in "respawntime"
	public void StartRespawn()
	{
		targetRespawnPos = GetRespawnLocation();
		// On failure nothing changes, so RespawnUpdate retries StartRespawn every frame.
		if (targetRespawnPos.x != -1000)
		{
			visuals.RevealVisuals(); //so it's not interpolating	
			// this is because it's dead but respawning at the top of path
			dead = true;
			respawning = true;
			respawnTimer = respawnTime;
			// speed at which to reach it, in world coordinates
			respawnMoveSpeed = Vector3.Distance(myTransform.position, targetRespawnPos) / respawnTime;

			if (hiddenRespawn)
			{
				hiddenRespawn = false;

				if (hiddenRespawnSound != null)
					hiddenRespawnSound.Play();
			}
		}
	}
	
	public bool InPlayerSafeZone()
	{
		if (XonGame.player != null)
		{
			float dist = Vector3.Distance(XonGame.player.transform.position, myTransform.position);
			return dist <= XonGame.player.safeZoneDistance;
		}
		return false;
	}
	
	protected virtual Vector3 GetRespawnLocation()
	{
		// Base returns the origin; subclasses supply a real spot and -1000 on failure.
		return Vector3.zero; // respawning implicitly requires this function overridden
	}
	
	protected virtual void FinishRespawn()
	{
		dead = false;
		respawning = false;
		deathTimer = 0; // reset it? start anew?
		myTransform.position = targetRespawnPos;
        if (respawnHop != null)
            respawnHop.localPosition = Vector3.zero;
		visuals.UpdateVisuals();
		foreach(XonFillInhibitor fill in inhibitor)
			fill.allowInhibit = true;
	}

	public virtual bool AllowSpawning()
	{
		return true;
	}
}
