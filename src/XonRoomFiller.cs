/*
 * Fills the enclosed regions beside a finished line with a given tile and scores each one. The
 * flood starts from every neighbour of every line spot. A region is kept only if the flood meets
 * no inhibited spot and no spot claimed by an earlier region. Solid spots bound the flood.
 */
using UnityEngine;
using System.Collections.Generic;
using TiledGame;

public class XonRoomFiller : MonoBehaviour
{
	protected List<TileSpot> checkedSpots;
	protected List<List<TileSpot>> rooms;
	
	public void StartFillRoom(List<TileSpot> creationLine, BaseTile fillTile)
	{
		checkedSpots = new List<TileSpot>();
		rooms = new List<List<TileSpot>>();
		foreach(TileSpot spot in creationLine)
		{
			List<TileSpot> adjs = spot.GetAdjacent(false);
			foreach(TileSpot adj in adjs)
			{
				List<TileSpot> localChecked = new List<TileSpot>();
				bool edge = CheckAdjacent(adj, localChecked);
				if(edge == false && localChecked.Count > 0)
				{
					rooms.Add(localChecked);
					checkedSpots.AddRange(localChecked);
				}
			}
		}
		foreach(List<TileSpot> room in rooms)
		{
			Vector3 avgPos = Vector3.zero;
			foreach(TileSpot spot in room)
			{
				spot.SetTile(fillTile);
				avgPos += new Vector3(spot.x, spot.y, 0);
			}
			avgPos /= room.Count;
			// Score grows slightly faster than area: 9 spots give 10 * 9 * 1.1^2 = 108.9,
			// truncated to 108.
			float sqrBased = Mathf.Sqrt(room.Count) - 1;
			float mult = Mathf.Pow(1.1f, sqrBased);
			int score = (int)(10 * room.Count * mult);
			XonGame.scorePopups.AddScore(score, avgPos);
		}
	}
	
	protected bool CheckAdjacent(TileSpot spot, List<TileSpot> group)
	{
		if(group.Contains(spot) == false && spot.solid == false)
		{
			// Reaching an already claimed spot aborts the flood, so a region found from two starts
			// is filled only once.
			if(checkedSpots.Contains(spot))
			{
				return true;
			}
			if(XonFillInhibitor.Inhibited(spot))
			{
				return true;
			}
			
			group.Add(spot);
			List<TileSpot> spots = spot.GetAdjacent(false);
			foreach(TileSpot s in spots)
			{
				bool edge = CheckAdjacent(s, group);
				if(edge)
				{
					return true;
				}
			}
		}
		
		return false;
	}
}
