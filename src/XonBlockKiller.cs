/*
 * A free-moving enemy that also removes any tile cloned from killPrefab that it hits, killing the
 * player if that tile's spot is where the player is heading.
 */
using UnityEngine;


public class XonBlockKiller : XonFreeMotion
{
    public TiledGame.BaseTile killPrefab;

    public override void BumpIntoTile(TiledGame.BaseTile tile)
    {
        base.BumpIntoTile(tile);

        if (tile.original == killPrefab)
        {
            // opposite of normal startdestruction
            if (XonGame.player.motion.targetSpot == tile.spot)
                XonGame.player.Death();

            tile.spot.RemoveTile();
        }
    }
}
