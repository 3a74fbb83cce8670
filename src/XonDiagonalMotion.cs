/*
 * Enemy that moves along one of four 45-degree diagonals at a constant speed, bouncing off
 * anything on the bounceFrom layers and breaking creation tiles it touches. On Awake and on each
 * respawn it is placed on a random spawnTileType tile outside the player's safe zone, with a
 * random diagonal. If no such tile exists, it is hidden and left dead until XonEnemy's respawn
 * loop finds one. Each physics tick probes three points ahead of the collider and picks a
 * reflection from which ones are blocked. Facing goes to visuals as -1 for left-going and 1 for
 * right-going directions.
 */
using UnityEngine;

using System.Collections.Generic;


public class XonDiagonalMotion : XonEnemy
{
	public const float diagonalStep = 1.4142136f; // sqrt(1^2 + 1^2)
	/// <summary>
	/// Seconds to wait before the first respawn; Death uses it once and then marks it spent with
	/// -1.
	/// </summary>
	public float initialSpawnTime;
	/// <summary>
	/// Travel speed along the diagonal in world units per second, before speedMultiplier is
	/// applied.
	/// </summary>
	public float speed;

	/// <summary>
	/// Current diagonal; none stops movement entirely, while the other four choose the probe corner
	/// and the facing.
	/// </summary>
	public diagDirection direction;

	/// <summary>
	/// Overlap probes see only colliders on these layers, so anything else is passed through.
	/// </summary>
	public LayerMask bounceFrom; // will be entities, xoncreationtiles
	/// <summary>
	/// Its radius offsets every probe point, so bounces happen at the edge of the circle rather
	/// than at its centre.
	/// </summary>
	protected CircleCollider2D circleCollider; // for easier access/etc.

	/// <summary>
	/// Only spots occupied by a tile whose original is this prefab can be spawn spots, and
	/// AllowSpawning counts this same type.
	/// </summary>
	public TiledGame.BaseTile spawnTileType; // how will they appear? and can they?

	/// <summary>
	/// When false, border tiles of the spawn type are excluded from spawning.
	/// </summary>
	public bool allowBorderTiles;

    /// <summary>
    /// Set while the enemy is stopped, so the next moving tick restores its left or right facing.
    /// </summary>
    protected bool standStillSwitch; // not animating, but used for switching to a not-animating sprite

	
   	void Awake()
	{
        AwakeDiagonalMotion();
	}
    
    /// <summary>
    /// Caches the transform and collider before GetRandomSpot and HideEnemy need them, places the
    /// enemy, then picks a direction and reapplies the facing after a reset to 0.
    /// </summary>
    protected void AwakeDiagonalMotion()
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
			// HideEnemy moves the enemy to x = -1000 and calls Death, so the override below turns
			// initialSpawnTime into the first respawn wait.
			HideEnemy(); // happens if no valid tiles to start w/
		}

		RandomizeDirection(); // set the initial direction of travel, and will update visuals
		visuals.UpdateVisuals(0);
        switch (direction)
        {
            case diagDirection.leftDown:
                visuals.UpdateVisuals(-1);
                break;
            case diagDirection.leftUp:
                visuals.UpdateVisuals(-1);
                break;
            case diagDirection.rightDown:
                visuals.UpdateVisuals(1);
                break;
            case diagDirection.rightUp:
                visuals.UpdateVisuals(1);
                break;
        }
    }
	
	/// <summary>
	/// Runs the base death handling, then on the first call with initialSpawnTime &gt; 0 replaces
	/// the death timer with it. For example, deathTime 2 and initialSpawnTime 5 give a 5-second
	/// first wait, and 2 seconds after that. The timer is set here even if the enemy was already
	/// dead.
	/// </summary>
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
	
	/// <summary>
	/// Picks one of the four diagonals with equal odds, because the integer Random.Range excludes
	/// 4. It sends -1 to visuals for left-going and 1 for right-going directions.
	/// </summary>
	protected void RandomizeDirection()
	{
		int randomDir = Random.Range(0, 4);
		switch (randomDir)
		{
		case 0:
			direction = diagDirection.leftUp;
			visuals.UpdateVisuals(-1);
			break;
		case 1:
			direction = diagDirection.rightUp;
			visuals.UpdateVisuals(1);
			break;
		case 2:
			direction = diagDirection.rightDown;
			visuals.UpdateVisuals(1);
			break;
		case 3:
			direction = diagDirection.leftDown;
			visuals.UpdateVisuals(-1);
			break;
		}
	}
	
	/// <summary>
	/// Scans every cell of the field and collects those that SpotSpawnAllowed accepts. Returns one
	/// of them uniformly at random, or null when none qualify; the cost grows with width times
	/// height.
	/// </summary>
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
	
	/// <summary>
	/// Rejects spots inside the player's safe zone, comparing squared distances to skip a square
	/// root. With safeZoneDistance 3, a spot 2 right and 2 up gives 8 &lt;= 9 and is refused.
	/// Otherwise the spot needs an occupying tile cloned from spawnTileType, and a non-border one
	/// unless allowBorderTiles is set.
	/// </summary>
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

	/// <summary>
	/// Gates XonEnemy's respawn countdown: while no tile of spawnTileType remains on the field, the
	/// dead enemy keeps waiting.
	/// </summary>
	public override bool AllowSpawning()
	{
		return XonGame.field.TileTypeCount(spawnTileType) > 0;
	}

	/// <summary>
	/// Picks the respawn spot plus a fresh direction and matching facing. The (-1000, 0, 0) result
	/// makes StartRespawn skip, so the dead enemy retries on later frames.
	/// </summary>
	protected override Vector3 GetRespawnLocation()
	{
		TiledGame.TileSpot spot = GetRandomSpot();
		if (spot != null)
		{
			RandomizeDirection();
			visuals.UpdateVisuals(0);
	        switch (direction)
	        {
	            case diagDirection.leftDown:
	                visuals.UpdateVisuals(-1);
	                break;
	            case diagDirection.leftUp:
	                visuals.UpdateVisuals(-1);
	                break;
	            case diagDirection.rightDown:
	                visuals.UpdateVisuals(1);
	                break;
	            case diagDirection.rightUp:
	                visuals.UpdateVisuals(1);
	                break;
	        }
			return new Vector3(spot.x, spot.y, 0); // location in the world, not the tilespot, so ..
		}
		return new Vector3(-1000, 0, 0); // not supposed to happen
	}
	
	void FixedUpdate()
	{
		DiagonalMoveUpdate();
	}

	/// <summary>
	/// Moves the enemy one physics step and resolves any bounces before committing the new
	/// position.
	/// </summary>
	protected void DiagonalMoveUpdate()
	{
        // While the game disallows enemy motion, nothing moves and the facing does not change.
        if (!XonGame.game.AllowEnemyMotion())
            return;

		if (direction != diagDirection.none)
		{
			// Each axis gets speed divided by √2, so the step along the diagonal equals speed. For
			// example, speed 2 gives 1.414 per axis; with a 0.02 s step that is 0.0283 on each
			// axis and 0.04 along the diagonal.
			float useSpeed = (speed * speedMultiplier) / diagonalStep; // since all diagonal movement is sqrt(1^2 + 1^2)
			// A dead enemy is frozen here, and XonEnemy's Update moves it while it respawns.
			if (dead)
				useSpeed = 0;
			
			if (useSpeed == 0) // a technically valid speed choice ... just don't animate too, if it's not dead
			{
				if (!dead)
					visuals.UpdateVisuals(0); // probably ought to set it to some non-animating sprite instead of calling this
                standStillSwitch = true; // sprite wise, say so so you can switch when you upgrade
				return;
			}

            // On the first moving tick after a stop, restores the left or right facing from
            // direction.
            if (standStillSwitch) // de-standstill :)
            {
                standStillSwitch = false;
                switch (direction)
                {
                    case diagDirection.leftDown:
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.leftUp:
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.rightDown:
                        visuals.UpdateVisuals(1);
                        break;
                    case diagDirection.rightUp:
                        visuals.UpdateVisuals(1);
                        break;
                }
            }

            Vector2 position = new Vector2(myTransform.position.x, myTransform.position.y);          
            Vector2 velocity = Vector2.zero;

            // The probe offset on each axis is this step's travel plus the collider radius,
            // pointing the way the enemy is heading.
            Vector2 adjacent = Vector2.zero;
            if (direction == diagDirection.leftDown ||
                direction == diagDirection.leftUp)
            {
                velocity.x = -useSpeed * Time.fixedDeltaTime;
                adjacent.x = velocity.x - circleCollider.radius;
            }
            else
            {
                velocity.x = useSpeed * Time.fixedDeltaTime;
                adjacent.x = velocity.x + circleCollider.radius;
            }
            if (direction == diagDirection.leftUp ||
                direction == diagDirection.rightUp)
            {
                velocity.y = useSpeed * Time.fixedDeltaTime;
                adjacent.y = velocity.y + circleCollider.radius;
            }
            else
            {
                velocity.y = -useSpeed * Time.fixedDeltaTime;
                adjacent.y = velocity.y - circleCollider.radius;
            }

            // Three probes are taken: the leading corner, the point ahead on x alone, and the
            // point ahead on y alone.
            Collider2D diagCheck = Physics2D.OverlapPoint(position + new Vector2(adjacent.x, adjacent.y), bounceFrom); // check where it'll be eventually, from its hypotenuse distance
            Collider2D xCheck = Physics2D.OverlapPoint(position + new Vector2(adjacent.x, 0), bounceFrom);
            Collider2D yCheck = Physics2D.OverlapPoint(position + new Vector2(0, adjacent.y), bounceFrom);

            // If both axis probes are blocked, or only the corner is, both components reverse.
            // Velocity is zeroed, so the enemy stays put this tick.
            if (xCheck != null && yCheck != null
            || diagCheck != null && xCheck == null && yCheck == null) // hit a wall head-on, both directions, bounce them
            {
                velocity = Vector2.zero;
                switch (direction)
                {
                    case diagDirection.leftUp:
                        direction = diagDirection.rightDown;
                        visuals.UpdateVisuals(1);
                        break;
                    case diagDirection.rightUp:
                        direction = diagDirection.leftDown;
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.rightDown:
                        direction = diagDirection.leftUp;
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.leftDown:
                        direction = diagDirection.rightUp;
                        visuals.UpdateVisuals(1);
                        break;
                }

                // The corner tile alone is bumped whenever it was hit; otherwise both axis
                // tiles are.
                if (diagCheck != null) // hit a block corner? ... from a placement concern, check anyway
                    CheckBumpTile(diagCheck);
                else // a normal head-on
                {
                    CheckBumpTile(xCheck); 
                    CheckBumpTile(yCheck);
                }

            }
            else if (xCheck != null && yCheck == null)
            {
                // Only the horizontal probe is blocked, which also covers a blocked corner
                // alongside it. The x motion is dropped for this tick and the left/right part of
                // the direction flips, keeping up or down.
                velocity.x = 0;
                CheckBumpTile(xCheck);

                switch (direction)
                {
                    case diagDirection.leftUp:
                        direction = diagDirection.rightUp;
                        visuals.UpdateVisuals(1);
                        break;
                    case diagDirection.rightUp:
                        direction = diagDirection.leftUp;
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.rightDown:
                        direction = diagDirection.leftDown;
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.leftDown:
                        direction = diagDirection.rightDown;
                        visuals.UpdateVisuals(1);
                        break;
                }
            }
            else if (xCheck == null && yCheck != null)
            {
                // A vertical-only block is the mirror case: the y motion is dropped and up/down
                // flips, so the facing stays the same.
                velocity.y = 0;
                CheckBumpTile(yCheck);

                switch (direction)
                {
                    case diagDirection.leftUp:
                        direction = diagDirection.leftDown;
                        visuals.UpdateVisuals(-1);
                        break;
                    case diagDirection.rightUp:
                        direction = diagDirection.rightDown;
                        visuals.UpdateVisuals(1);
                        break;
                    case diagDirection.rightDown:
                        direction = diagDirection.rightUp;
                        visuals.UpdateVisuals(1);
                        break;
                    case diagDirection.leftDown:
                        direction = diagDirection.leftUp;
                        visuals.UpdateVisuals(-1);
                        break;
                }
            }

            // Applied whether or not a bounce happened; when no probe is hit, the full diagonal
            // step is taken.
            myTransform.position = position + velocity;
        }
    }
	
	/// <summary>
	/// Only colliders that carry a BaseTile are passed on; other hits on bounceFrom just reflect
	/// the enemy.
	/// </summary>
	protected void CheckBumpTile(Collider2D other) 
	{
		TiledGame.BaseTile baseTile = other.gameObject.GetComponent<TiledGame.BaseTile>();
		if (baseTile != null)
		{
			BumpIntoTile( baseTile );
		}
	}
	
	/// <summary>
	/// Because of the exact-type check, only XonCreationTile itself starts its destruction cascade,
	/// not a subclass of it.
	/// </summary>
	public virtual void BumpIntoTile( TiledGame.BaseTile tile ) // hit a special/block tile - remove it
	{
		if (tile.GetType() == typeof(XonCreationTile)) // as in, don't destroy any other tile, for now
			((XonCreationTile)tile).StartDestructionCascade(false);
	}
}
