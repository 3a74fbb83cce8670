/*
 * Moves an enemy along the edges of hug-layer tiles with the wall on one side. Each physics step,
 * four diagonal probes count blocking colliders. Two hits mean a straight wall, and the enemy
 * moves on. One hit means the wall ended, and it turns around the outer corner. Three hits mean
 * something lies ahead, so it snaps and turns or reverses. Zero or four hits kill and restart it.
 * Spawning picks a random spawn-type spot beside a hug-layer tile and outside the player's safe
 * zone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TiledGame;

public class XonWallHugger : XonEnemy
{
	public float speed;
	public direction movingDir;
	public direction wallDir;
	public LayerMask hitLayer;
	public LayerMask hugLayer;
	public float checkDist;
	
	public BaseTile spawnTileType;
	
	private void Awake()
	{
		WallHugAwake();
	}
	protected void WallHugAwake()
	{
		myTransform = transform;
		// Placement reads the field and the player, so both must exist when this enemy wakes.
		myTransform.position = GetRespawnLocation();
	}
	
	protected override Vector3 GetRespawnLocation()
	{
		List<TileSpot> spawnSpot = new List<TileSpot>();
		List<TileSpot> wallSpot = new List<TileSpot>();
		// The border ring of the field is skipped. Tile coordinates are compared directly with
		// world positions, and squared distances avoid a square root.
		for(int x = 1; x < XonGame.field.width - 1; x++)
		{
			for(int y = 1; y < XonGame.field.height - 1; y++)
			{
				TileSpot spot = XonGame.field.GetTile(x, y);
				float distToPlayer = (new Vector3(spot.x, spot.y, 0) - XonGame.player.transform.position).sqrMagnitude;
				if(spot.occupiedBy != null && spot.occupiedBy.original == spawnTileType && distToPlayer > XonGame.player.safeZoneDistance * XonGame.player.safeZoneDistance)
				{
					List<TileSpot> adjs = spot.GetAdjacent(false);
					foreach(TileSpot adj in adjs)
					{
						// A spot beside two hug-layer tiles is added twice, once per wall, which
						// doubles its chance in the random pick.
						if(adj.occupiedBy != null && GameUtility.IsInLayerMask(adj.occupiedBy.gameObject, hugLayer))
						{
							spawnSpot.Add(spot);
							wallSpot.Add(adj);
						}
					}
				}
			}
		}
		if(spawnSpot.Count == 0)
		{
			// With no candidate, the enemy is placed far off the field.
			return new Vector3(-1000, 0, 0);
		}
		
		int index = UnityEngine.Random.Range(0, spawnSpot.Count);
		TileSpot spSpot = spawnSpot[index];
		TileSpot wlSpot = wallSpot[index];
		
		// The enemy starts on the edge shared by the spot and its wall. Example: spot (4,5) with
		// wall (4,4) gives (4, 4.5), with the wall down and the enemy moving left or right at
		// random.
		Vector3 position = new Vector3((spSpot.x + wlSpot.x) / 2.0f, (spSpot.y + wlSpot.y) / 2.0f, 0);
		float rand = UnityEngine.Random.Range(0.0f, 1.0f);
		if(spSpot.x == wlSpot.x)
		{
			movingDir = rand < 0.5 ? direction.left : direction.right;
			wallDir = spSpot.y > wlSpot.y ? direction.down : direction.up;
		}
		else if(spSpot.y == wlSpot.y)
		{
			movingDir = rand < 0.5 ? direction.up : direction.down;
			wallDir = spSpot.x > wlSpot.x ? direction.left : direction.right;
		}
		// Facing is reset, then set to -1 for left and to 1 for every other direction, including
		// up and down.
		visuals.UpdateVisuals(0);
		if(movingDir == direction.left)
		{
			visuals.UpdateVisuals(-1);
		}
		else
		{
			visuals.UpdateVisuals(1);
		}
		return position;
	}

	public override bool AllowSpawning()
	{
		return XonGame.field.TileTypeCount(spawnTileType) > 0;
	}
	
	private void FixedUpdate()
	{
		WallHugMoveUpdate();
	}
	protected void WallHugMoveUpdate()
	{
		if(!XonGame.game.AllowEnemyMotion())
		{
			return;
		}
		
		Vector3 pos = myTransform.position;
		
		// Probes sit at the four diagonal corners, checkDist away. Along a straight wall, only the
		// two on the wall side hit.
		Collider2D topLeft = Physics2D.OverlapPoint(pos + new Vector3(-checkDist, checkDist), hitLayer);
		Collider2D topRight = Physics2D.OverlapPoint(pos + new Vector3(checkDist, checkDist), hitLayer);
		Collider2D botLeft = Physics2D.OverlapPoint(pos + new Vector3(-checkDist, -checkDist), hitLayer);
		Collider2D botRight = Physics2D.OverlapPoint(pos + new Vector3(checkDist, -checkDist), hitLayer);
		
		int checkCount = 0;
		if(topLeft != null)
		{
			checkCount++;
		}
		if(topRight != null)
		{
			checkCount++;
		}
		if(botLeft != null)
		{
			checkCount++;
		}
		if(botRight != null)
		{
			checkCount++;
		}
		
		bool canMove = true;
		// Zero or four hits means the wall was lost or the enemy is boxed in. The dead check makes
		// the death and respawn happen only once.
		if(checkCount != 2)
		{
			canMove = false;
			if(checkCount == 1)
			{
				// GoOverCorner only changes direction and always returns true, so the enemy still
				// moves this step, now in the new direction.
				canMove = GoOverCorner(topLeft, botLeft, topRight, botRight, pos);
			}
			else if(checkCount == 3)
			{
				// When it turns, GoUnderCorner writes the position itself and returns false, so
				// the normal move is skipped this step.
				canMove = GoUnderCorner(topLeft, botLeft, topRight, botRight, pos);
			}
			else
			{
				if(!dead)
				{
					Death();
					StartRespawn();
				}
			}
		}
		
		if(canMove)
		{
			// A dead enemy, or a non-positive speed times multiplier, stops motion; only a living
			// enemy shows the idle frame.
			float workingSpeed = speed * speedMultiplier;
			if(dead)
			{
				workingSpeed = 0;
			}
			if(workingSpeed <= 0)
			{
				if(!dead)
				{
					visuals.UpdateVisuals(0);
				}
			}
			else
			{
				// Only left and right change facing; vertical motion keeps the last facing.
				switch(movingDir)
				{
					case direction.left:
						visuals.UpdateVisuals(-1);
						break;
					case direction.right:
						visuals.UpdateVisuals(1);
						break;
				}
				switch(movingDir)
				{
					case direction.left:
						pos.x -= workingSpeed * Time.deltaTime;
						break;
					case direction.up:
						pos.y += workingSpeed * Time.deltaTime;
						break;
					case direction.right:
						pos.x += workingSpeed * Time.deltaTime;
						break;
					case direction.down:
						pos.y -= workingSpeed * Time.deltaTime;
						break;
				}
				myTransform.position = pos;
			}
		}
	}
	
	/// <summary>
	/// Handles three hits where the extra hit is ahead on the open side. Example: moving left under
	/// a wall above, a bottom-left hit snaps x between the probe columns. If that collider is on
	/// the hug layer, the enemy turns down with the wall on its left. Otherwise it reverses to the
	/// right, keeps wallDir and bumps that tile.
	/// </summary>
	protected bool GoUnderCorner(Collider2D topLeft, Collider2D botLeft, Collider2D topRight, Collider2D botRight, Vector3 pos)
	{
		switch(movingDir)
		{
			case direction.left:
				if(botLeft != null && wallDir == direction.up ||
				   topLeft != null && wallDir == direction.down)
				{
					pos.x = SnapXPosition(topLeft, botLeft, topRight, botRight);
					if(wallDir == direction.up)
					{
						movingDir = GameUtility.IsInLayerMask(botLeft.gameObject, hugLayer) ? direction.down : direction.right;
						if(movingDir == direction.right)
						{
							CheckBumpTile(botLeft);
						}
					}
					else
					{
						movingDir = GameUtility.IsInLayerMask(topLeft.gameObject, hugLayer) ? direction.up : direction.right;
						if(movingDir == direction.right)
						{
							CheckBumpTile(topLeft);
						}
					}
					if(movingDir != direction.right)
					{
						wallDir = direction.left;
					}
					myTransform.position = pos;
					return false;
				}
				break;
			case direction.up:
				if(topLeft != null && wallDir == direction.right ||
				   topRight != null && wallDir == direction.left)
				{
					pos.y = SnapYPosition(topLeft, botLeft, topRight, botRight);
					if(wallDir == direction.right)
					{
						movingDir = GameUtility.IsInLayerMask(topLeft.gameObject, hugLayer) ? direction.left : direction.down;
						if(movingDir == direction.down)
						{
							CheckBumpTile(topLeft);
						}
					}
					else
					{
						movingDir = GameUtility.IsInLayerMask(topRight.gameObject, hugLayer) ? direction.right : direction.down;
						if(movingDir == direction.down)
						{
							CheckBumpTile(topRight);
						}
					}
					if(movingDir != direction.down)
					{
						wallDir = direction.up;
					}
					myTransform.position = pos;
					return false;
				}
				break;
			case direction.right:
				if(topRight != null && wallDir == direction.down ||
				   botRight != null && wallDir == direction.up)
				{
					pos.x = SnapXPosition(topLeft, botLeft, topRight, botRight);
					if(wallDir == direction.up)
					{
						movingDir = GameUtility.IsInLayerMask(botRight.gameObject, hugLayer) ? direction.down : direction.left;
						if(movingDir == direction.left)
						{
							CheckBumpTile(botRight);
						}
					}
					else
					{
						movingDir = GameUtility.IsInLayerMask(topRight.gameObject, hugLayer) ? direction.up : direction.left;
						if(movingDir == direction.left)
						{
							CheckBumpTile(topRight);
						}
					}
					if(movingDir != direction.left)
					{
						wallDir = direction.right;
					}
					myTransform.position = pos;
					return false;
				}
				break;
			case direction.down:
				if(botLeft != null && wallDir == direction.right ||
				   botRight != null && wallDir == direction.left)
				{
					pos.y = SnapYPosition(topLeft, botLeft, topRight, botRight);
					if(wallDir == direction.right)
					{
						movingDir = GameUtility.IsInLayerMask(botLeft.gameObject, hugLayer) ? direction.left : direction.up;
						if(movingDir == direction.up)
						{
							CheckBumpTile(botLeft);
						}
					}
					else
					{
						movingDir = GameUtility.IsInLayerMask(botRight.gameObject, hugLayer) ? direction.right : direction.up;
						if(movingDir == direction.up)
						{
							CheckBumpTile(botRight);
						}
					}
					if(movingDir != direction.up)
					{
						wallDir = direction.down;
					}
					myTransform.position = pos;
					return false;
				}
				break;
		}
		// When the extra hit is not the probe ahead on the open side, no case matches and the
		// normal move runs.
		return true;
	}
	/// <summary>
	/// Handles one hit: the probe ahead on the wall side is empty, so the enemy turns toward the
	/// wall, which then lies on the side it came from. Example: moving left with wallDir down and
	/// bottom left empty becomes moving down with wallDir right.
	/// </summary>
	protected bool GoOverCorner(Collider2D topLeft, Collider2D botLeft, Collider2D topRight, Collider2D botRight, Vector3 pos)
	{
		switch(movingDir)
		{
			case direction.left:
				if(wallDir == direction.down && botLeft == null)
				{
					movingDir = direction.down;
					wallDir = direction.right;
				}
				else if(wallDir == direction.up && topLeft == null)
				{
					movingDir = direction.up;
					wallDir = direction.right;
				}
				break;
			case direction.up:
				if(wallDir == direction.left && topLeft == null)
				{
					movingDir = direction.left;
					wallDir = direction.down;
				}
				else if(wallDir == direction.right && topRight == null)
				{
					movingDir = direction.right;
					wallDir = direction.down;
				}
				break;
			case direction.right:
				if(wallDir == direction.down && botRight == null)
				{
					movingDir = direction.down;
					wallDir = direction.left;
				}
				else if(wallDir == direction.up && topRight == null)
				{
					movingDir = direction.up;
					wallDir = direction.left;
				}
				break;
			case direction.down:
				if(wallDir == direction.left && botLeft == null)
				{
					movingDir = direction.left;
					wallDir = direction.up;
				}
				else if(wallDir == direction.right && botRight == null)
				{
					movingDir = direction.right;
					wallDir = direction.up;
				}
				break;
		}
		return true;
	}
	/// <summary>
	/// Averages the x of a left-side hit and a right-side hit, preferring top. It is called only
	/// with three hits, so each side has a collider and the 0 default is never used; columns at 3
	/// and 4 give 3.5.
	/// </summary>
	protected float SnapXPosition(Collider2D topLeft, Collider2D botLeft, Collider2D topRight, Collider2D botRight)
	{
		float xValLeft = 0;
		float xValRight = 0;
		if(topLeft != null)
		{
			xValLeft = topLeft.transform.position.x;
		}
		else if(botLeft != null)
		{
			xValLeft = botLeft.transform.position.x;
		}
		if(topRight != null)
		{
			xValRight = topRight.transform.position.x;
		}
		else if(botRight != null)
		{
			xValRight = botRight.transform.position.x;
		}
		return (xValLeft + xValRight) / 2.0f;
	}
	protected float SnapYPosition(Collider2D topLeft, Collider2D botLeft, Collider2D topRight, Collider2D botRight)
	{
		float yValTop = 0;
		float yValBot = 0;
		if(topLeft != null)
		{
			yValTop = topLeft.transform.position.y;
		}
		else if(topRight != null)
		{
			yValTop = topRight.transform.position.y;
		}
		if(botLeft != null)
		{
			yValBot = botLeft.transform.position.y;
		}
		else if(botRight != null)
		{
			yValBot = botRight.transform.position.y;
		}
		return (yValTop + yValBot) / 2.0f;
	}
	
	/// <summary>
	/// Only colliders whose object carries a BaseTile are passed on.
	/// </summary>
	protected void CheckBumpTile(Collider2D other)
	{
		BaseTile checkTile = other.gameObject.GetComponent<BaseTile>();
		if(checkTile != null)
		{
			BumpIntoTile(checkTile);
		}
	}
	/// <summary>
	/// The exact type test means subclasses of XonCreationTile don't trigger the cascade; overrides
	/// can react to other tiles.
	/// </summary>
	public virtual void BumpIntoTile(BaseTile tile)
	{
		if(tile.GetType() == typeof(XonCreationTile))
		{
			((XonCreationTile)tile).StartDestructionCascade(false);
		}
	}
}
