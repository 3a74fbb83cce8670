using UnityEngine;
using System.Collections.Generic;

namespace TiledGame
{
    /// <summary>
    /// One cell of a TiledField. iX grows right and iY grows down; x and y are the world position of
    /// the cell centre, with world y growing up.
    /// </summary>
    public class TileSpot
    {
        public TiledField field;
        public int iX;
        public int iY;
        public float x;
        public float y;

        /// <summary>
        /// The tile in this spot; null when the spot is empty.
        /// </summary>
        public BaseTile occupiedBy;

        public TileSpot(TiledField field, int iX, int iY)
        {
            this.field = field;
            this.iX = iX;
            this.iY = iY;
            x = field.transform.position.x + iX;
            y = field.transform.position.y - iY;
        }

        /// <summary>
        /// Solid when the spot holds a solid tile; an empty spot is open.
        /// </summary>
        public bool solid
        {
            get
            {
                return (occupiedBy != null) && occupiedBy.solid;
            }
        }

        /// <summary>
        /// The neighbouring spots on the field: left, right, up and down, plus the four corners when
        /// diagonals is true.
        /// </summary>
        public List<TileSpot> GetAdjacent(bool diagonals)
        {
            List<TileSpot> adjacent = new List<TileSpot>();

            for (int xOff = -1; xOff <= 1; xOff++)
            {
                for (int yOff = -1; yOff <= 1; yOff++)
                {
                    if (((xOff != 0) || (yOff != 0)) && (diagonals || (xOff == 0) || (yOff == 0)))
                    {
                        TileSpot adj = field.GetTile(iX + xOff, iY + yOff);

                        if (adj != null)
                            adjacent.Add(adj);
                    }
                }
            }

            return adjacent;
        }

        /// <summary>
        /// Replaces the spot's tile with a new instance of tilePrefab at the spot, parented under the
        /// field, then redraws and has the field fire onTileChange.
        /// </summary>
        public void SetTile(BaseTile tilePrefab)
        {
            ClearTile();

            occupiedBy = (BaseTile)Object.Instantiate(tilePrefab, new Vector3(x, y, 0), Quaternion.identity);
            occupiedBy.original = tilePrefab;
            occupiedBy.spot = this;
            occupiedBy.transform.parent = field.transform;

            TileChanged();
        }

        /// <summary>
        /// Destroys the tile and leaves the spot empty, then redraws and has the field fire onTileChange.
        /// </summary>
        public void RemoveTile()
        {
            ClearTile();

            TileChanged();
        }

        /// <summary>
        /// The old tile loses its spot before it is destroyed.
        /// </summary>
        protected void ClearTile()
        {
            if (occupiedBy != null)
            {
                occupiedBy.spot = null;
                Object.Destroy(occupiedBy.gameObject);
                occupiedBy = null;
            }
        }

        /// <summary>
        /// Redraws this tile and all eight neighbours, since tile visuals read the corners too.
        /// </summary>
        protected void TileChanged()
        {
            if (occupiedBy != null)
                occupiedBy.UpdateVisuals();

            foreach (TileSpot adj in GetAdjacent(true))
            {
                if (adj.occupiedBy != null)
                    adj.occupiedBy.UpdateVisuals();
            }

            field.tilesChanged = true;
        }
    }
}
