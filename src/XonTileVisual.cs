/*
 * Draws a tile from its neighbours. UpdateVisuals first records which of the eight surrounding
 * tiles are solid and which of the four sides have a border, then updates the ground and the
 * fence. Neighbours with no spot count as solid. Ground drawing does nothing, and the fence step
 * only switches the fence renderer off. Subclasses can override how the neighbour flags are
 * filled, as the creation-tile visual does.
 */
using UnityEngine;
using TiledGame;

public class XonTileVisual : TileVisuals {

    [System.Serializable]
    public class GroundSprites
    {
        public Sprite fullEmpty;
        public Sprite fullSolid;
        public Sprite borderLeft;
        public Sprite borderTop;
        public Sprite borderRight;
        public Sprite borderBottom;
        public Sprite borderLT_In;
        public Sprite borderLT_Out;
        public Sprite borderLB_In;
        public Sprite borderLB_Out;
        public Sprite borderRT_In;
        public Sprite borderRT_Out;
        public Sprite borderRB_In;
        public Sprite borderRB_Out;
        public Sprite borderLT_RB;
        public Sprite borderLB_RT;
    }

    public GroundSprites groundSprites;

    public SpriteRenderer fenceRenderer;

    /// <summary>
    /// Solid flags for the left, top, right and bottom neighbours; top uses y offset -1.
    /// </summary>
    protected bool Ls;
    protected bool Ts;
    protected bool Rs;
    protected bool Bs;

    /// <summary>
    /// Solid flags for the four diagonal neighbours.
    /// </summary>
    protected bool LTs;
    protected bool LBs;
    protected bool RTs;
    protected bool RBs;

    /// <summary>
    /// Border flags for each side, set when the neighbour on that side counts as a border.
    /// </summary>
    protected bool Lb;
    protected bool Tb;
    protected bool Rb;
    protected bool Bb;

    [System.Serializable]
    public class FenceSprites
    {
        public Sprite fencePost;
        public Sprite fenceLeft;
        public Sprite fenceTop;
        public Sprite fenceRight;
        public Sprite fenceBottom;
        public Sprite fenceH;
        public Sprite fenceV;
        public Sprite fenceLT;
        public Sprite fenceLB;
        public Sprite fenceRT;
        public Sprite fenceRB;
        public Sprite fenceT_L;
        public Sprite fenceT_T;
        public Sprite fenceT_R;
        public Sprite fenceT_B;
        public Sprite fenceCross;
    }

    public FenceSprites fenceSprites;

    public override void UpdateVisuals()
    {
        UpdateSolidAdjacents();
        UpdateGround();
        UpdateFence();
    }

    protected virtual void UpdateSolidAdjacents()
    {
        Ls = SolidTileAt(-1, 0);
        Ts = SolidTileAt(0, -1);
        Rs = SolidTileAt(1, 0);
        Bs = SolidTileAt(0, 1);

        LTs = SolidTileAt(-1, -1);
        LBs = SolidTileAt(-1, 1);
        RTs = SolidTileAt(1, -1);
        RBs = SolidTileAt(1, 1);

        // A side's border is kept only if some tile around that side is not solid; for example,
        // with top, bottom and both left corners solid, Lb is false even when the left neighbour
        // is a border.
        Lb = BorderTileAt(direction.left) && ((!Ts) || (!Bs) || (!LTs) || (!LBs));
        Tb = BorderTileAt(direction.up) && ((!Ls) || (!Rs) || (!LTs) || (!RTs));
        Rb = BorderTileAt(direction.right) && ((!Ts) || (!Bs) || (!RTs) || (!RBs));
        Bb = BorderTileAt(direction.down) && ((!Ls) || (!Rs) || (!LBs) || (!RBs));
    }

    protected void UpdateGround()
    {
    }

    protected void UpdateFence()
    {
        fenceRenderer.enabled = false;
    }

    protected bool SolidTileAt(int xOff, int yOff)
    {
        TileSpot thisSpot = renderTile.spot;

        TileSpot atSpot = thisSpot.field.GetTile(thisSpot.iX + xOff, thisSpot.iY + yOff);

        // A neighbour with no spot counts as solid, so field edges look enclosed.
        if (atSpot == null)
            return true;

        // An empty spot is not solid; otherwise the occupying tile's solidVisible decides.
        if (atSpot.occupiedBy == null)
            return false;

        return atSpot.occupiedBy.solidVisible;
    }

    protected bool BorderTileAt(direction dir)
    {
        int xOff = 0;
        int yOff = 0;

        switch (dir)
        {
            case direction.left:
                xOff = -1;
                break;
            case direction.up:
                yOff = -1;
                break;
            case direction.right:
                xOff = 1;
                break;
            case direction.down:
                yOff = 1;
                break;
        }

        TileSpot thisSpot = renderTile.spot;

        TileSpot atSpot = thisSpot.field.GetTile(thisSpot.iX + xOff, thisSpot.iY + yOff);

        // A missing or empty neighbour never counts as a border.
        if ((atSpot == null) || (atSpot.occupiedBy == null))
            return false;

        if (atSpot.occupiedBy.solidVisible)
        {
            // A solid neighbour counts only if its border flag is set.
            return (atSpot.occupiedBy.border);
        }

        // The check is for the exact type, so subclasses of XonCreationTile do not match.
        if (atSpot.occupiedBy.GetType() == typeof(XonCreationTile))
        {
            XonCreationTile cTile = (XonCreationTile)atSpot.occupiedBy;

            if (cTile != null)
            {
                direction oppDir = direction.none;

                switch (dir)
                {
                    case direction.left:
                        oppDir = direction.right;
                        break;
                    case direction.up:
                        oppDir = direction.down;
                        break;
                    case direction.right:
                        oppDir = direction.left;
                        break;
                    case direction.down:
                        oppDir = direction.up;
                        break;
                }

                // A creation tile counts as a border only if one of its links points back at this
                // tile; for example, when looking left, a neighbour whose nextDir is right
                // connects.
                if ((oppDir == cTile.nextDir) || (oppDir == cTile.previousDir))
                        return true;
            }
        }

        return false;
    }
}
