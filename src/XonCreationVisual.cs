/*
 * Fence visual for creation tiles that ignores neighbouring solids and turns on borders only
 * toward the tile's previous and next links, so a line is drawn as a connected path.
 */
using UnityEngine;

using TiledGame;

public class XonCreationVisual : XonTileVisual
{
    protected override void UpdateSolidAdjacents()
    {
        Ls = false;
        Ts = false;
        Rs = false;
        Bs = false;

        LTs = false;
        LBs = false;
        RTs = false;
        RBs = false;

        XonCreationTile cTile = (XonCreationTile)renderTile;

        if (cTile != null)
        {
            // Each side's border flag is true when either link points that way; for example,
            // previousDir left and nextDir up set only Lb and Tb.
            Lb = ((cTile.previousDir == direction.left) || (cTile.nextDir == direction.left));
            Tb = ((cTile.previousDir == direction.up) || (cTile.nextDir == direction.up));
            Rb = ((cTile.previousDir == direction.right) || (cTile.nextDir == direction.right));
            Bb = ((cTile.previousDir == direction.down) || (cTile.nextDir == direction.down));
        }
    }
}
