using UnityEngine;

using System.Collections.Generic;


public class XonFreeMotion : XonEnemy
{
	public float initialSpawnTime;
	public float speed;
	public float initialRandomAngleOffset; // so as to be a bit random

	protected Vector2 velocity;

	public LayerMask bounceFrom; // will be entities, xoncreationtiles
	protected CircleCollider2D circleCollider; // for easier access/etc.

	public TiledGame.BaseTile spawnTileType; // how will they appear? and can they?

	public bool allowBorderTiles;
	
	protected bool standStillSwitch; // sprite upgrade

	protected float checkVisualsAgainTimer;
	protected float lastVisualsX; // used for checking visuals on direction switches...

    public float visualFrenzyDistance; // if direction switches too close, wait for a timed recheck
	
   	void Awake()
	{
        AwakeFreeMotion();
	}
    
    protected void AwakeFreeMotion()
    {
    	myTransform = transform;
		circleCollider = gameObject.GetComponent<CircleCollider2D>();

		TiledGame.TileSpot spot = GetRandomSpot();
		if (spot != null)
		{
			myTransform.position = new Vector2(spot.x, spot.y); // location in the world, not the tilespot, so ..
		}
		else
		{
			HideEnemy(); // happens if no valid tiles to start w/
		}

		RandomizeDirection(); // set the initial direction of travel, and will update visuals
    }
    
	protected void RandomizeDirection()
	{
		int randomDir = Random.Range(0, 4);
		// Angles of 45, 135, 225 or 315 degrees so motion starts diagonal.
		float angle = 90 * (randomDir + 0.5f); // so they start at 45 degree angles, but are initially spawned facing at least something else
		angle += Random.Range(-initialRandomAngleOffset, initialRandomAngleOffset); // so they're a litle random, too
		Vector3 veloc = (Quaternion.Euler(0, 0, angle)) * Vector3.up;
		
		// Speed is fixed here; speedMultiplier is applied each step instead.
		velocity = new Vector2(veloc.x * speed, veloc.y * speed);

		UpdateVisuals();
	}
	
	protected void UpdateVisuals() // keeps a timed window in which it'll update if need be, if they don't switch direction horizontally for a while
	{
		// If x barely changed since the last flip, a one second recheck is set instead, to stop
		// sprite flicker.
		if (Mathf.Abs(transform.position.x - lastVisualsX) < visualFrenzyDistance)
		{
			if (checkVisualsAgainTimer <= 0)
			{
				checkVisualsAgainTimer = 1.0f;
			}
		}
		else if (velocity.x > 0)
			visuals.UpdateVisuals(1);
		else if(velocity.x < 0)
			visuals.UpdateVisuals(-1);
		else
			visuals.UpdateVisuals(0);

		lastVisualsX = transform.position.x;
	}
	
	protected TiledGame.TileSpot GetRandomSpot()
	{
		List<TiledGame.TileSpot> available = new List<TiledGame.TileSpot>();
		for (int i = 0; i < XonGame.field.width; i++)
		{
			for (int j = 0; j < XonGame.field.height; j++)
			{
				TiledGame.TileSpot next = XonGame.field.GetTile(i, j);
				if (SpotSpawnAllowed(next))
				{
					available.Add(next);
				}
			}
		}
		if (available.Count > 0)
			return available[Random.Range(0, available.Count)];

		return null;
	}
	
	public override void Death()
	{
		base.Death();
		
		// initial spawn time is over now
		if (initialSpawnTime > 0)
		{
			deathTimer = initialSpawnTime;
			initialSpawnTime = -1;
		}
	}

	protected virtual bool SpotSpawnAllowed( TiledGame.TileSpot spot ) // for requiring no player nearby, etc...
	{
		float sqrMagnitude = (new Vector3( spot.x, spot.y, 0) 
						      - XonGame.player.transform.position ).sqrMagnitude;

		if (sqrMagnitude	<=
			XonGame.player.safeZoneDistance * XonGame.player.safeZoneDistance)
			return false;
		
		return (spot.occupiedBy != null && (spot.occupiedBy.original == spawnTileType) 
				&& (allowBorderTiles || !spot.occupiedBy.border));
	}

	public override bool AllowSpawning()
	{
		return XonGame.field.TileTypeCount(spawnTileType) > 0;
	}

	protected override Vector3 GetRespawnLocation()
	{
		TiledGame.TileSpot spot = GetRandomSpot();
		if (spot != null)
		{
			RandomizeDirection();
			return new Vector3(spot.x, spot.y, 0); // location in the world, not the tilespot, so ..
		}
		return new Vector3(-1000, 0, 0); // not supposed to happen
	}

	void FixedUpdate()
	{
		FreeMotionUpdate();
	}
	
	protected void FreeMotionUpdate()
	{
		if(checkVisualsAgainTimer > 0)
		{
			// Uses frame delta in FixedUpdate, which Unity reports as the fixed step there.
			checkVisualsAgainTimer -= Time.deltaTime;
			if (checkVisualsAgainTimer <= 0)
				UpdateVisuals();
		}

        if (!XonGame.game.AllowEnemyMotion())
            return;

		// A dead enemy keeps moving only when speedMultiplier is zero, where it moves nothing
		// anyway.
		if (dead && speedMultiplier != 0.0f)
			return;
		
		Vector3 pos = transform.position;

		Vector2 check;
		check	= new Vector2();

		pos.x += velocity.x * speedMultiplier * Time.fixedDeltaTime;
		pos.y += velocity.y * speedMultiplier * Time.fixedDeltaTime;

		Collider2D other;
		if (velocity.x < 0)
		{
			check.x = pos.x - circleCollider.radius;
			check.y = pos.y;
			other = Physics2D.OverlapPoint(check, bounceFrom);
			if (other != null)
			{
				CheckBumpTile(other.collider2D);
				// On a hit that axis keeps its old value and its velocity reverses; the other axis
				// still moves.
				pos.x = transform.position.x;
				velocity.x *= -1;
				UpdateVisuals();
			}
		}
		if (velocity.y > 0)
		{
			check.x = pos.x;
			check.y = pos.y + circleCollider.radius;
			other = Physics2D.OverlapPoint(check, bounceFrom);
			if (other != null)
			{
				CheckBumpTile(other.collider2D);
				pos.y = transform.position.y;
				velocity.y *= -1;
			}
		}
		// Checked after the left case, so a velocity flipped there to positive is probed again the
		// same step.
		if (velocity.x > 0)
		{
			check.x = pos.x + circleCollider.radius;
			check.y = pos.y;
			other = Physics2D.OverlapPoint(check, bounceFrom);
			if (other != null)
			{
				CheckBumpTile(other.collider2D);
				pos.x = transform.position.x;
				velocity.x *= -1;
				UpdateVisuals();
			}
		}
		if (velocity.y < 0)
		{
			check.x = pos.x;
			check.y = pos.y - circleCollider.radius;
			other = Physics2D.OverlapPoint(check, bounceFrom);
			if (other != null)
			{
				CheckBumpTile(other.collider2D);
				pos.y = transform.position.y;
				velocity.y *= -1;
			}
		}

		transform.position = pos;
	}
	
	protected void CheckBumpTile(Collider2D other) 
	{
		TiledGame.BaseTile baseTile = other.gameObject.GetComponent<TiledGame.BaseTile>();
		if (baseTile != null)
		{
			BumpIntoTile( baseTile );
		}
	}
	
	public virtual void BumpIntoTile( TiledGame.BaseTile tile ) // hit a special/block tile - remove it
	{
		if (tile.GetType() == typeof(XonCreationTile)) // as in, don't destroy any other tile, for now
			((XonCreationTile)tile).StartDestructionCascade(false); // and where it formerly would hop, the tile'll probably be doing its own thing...
	}
}
