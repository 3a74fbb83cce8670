using UnityEngine;
using System.Collections.Generic;

namespace TiledGame
{
    /// <summary>
    /// A width x height grid of TileSpots, one world unit apart. Spot (0,0) sits at the field's
    /// position; iX grows right and iY grows down, while world y grows up.
    /// </summary>
    public class TiledField : MonoBehaviour
    {
        public int width;
        public int height;

        public GeneratorData standardData;

        /// <summary>
        /// Fired after every tile set or removed, during generation too.
        /// </summary>
        public BaseDelegate onTileChange;

        protected TileSpot[,] spots;

        /// <summary>
        /// Places standardData.borderTile on the outer ring and standardData.openTile inside. The spots
        /// are made on the first call; later calls (a restart) replace the tiles in the same spots.
        /// </summary>
        public void GenerateField()
        {
            if (spots == null)
            {
                spots = new TileSpot[width, height];

                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        spots[x, y] = new TileSpot(this, x, y);
                    }
                }
            }

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    bool edge = (x == 0) || (y == 0) || (x == width - 1) || (y == height - 1);

                    spots[x, y].SetTile(edge ? standardData.borderTile : standardData.openTile);
                }
            }
        }

        /// <summary>
        /// The spot at grid indices (x, y), or null off the field.
        /// </summary>
        public TileSpot GetTile(int x, int y)
        {
            if ((x < 0) || (y < 0) || (x >= width) || (y >= height))
                return null;

            return spots[x, y];
        }

        /// <summary>
        /// The spot whose cell contains the world point (x, y), or null off the field.
        /// </summary>
        public TileSpot GetTileWorld(float x, float y)
        {
            return GetTile(Mathf.RoundToInt(x - transform.position.x), Mathf.RoundToInt(transform.position.y - y));
        }

        /// <summary>
        /// How many spots hold a tile made from tileType.
        /// </summary>
        public int TileTypeCount(BaseTile tileType)
        {
            int count = 0;

            foreach (TileSpot spot in spots)
            {
                if ((spot.occupiedBy != null) && (spot.occupiedBy.original == tileType))
                    count++;
            }

            return count;
        }
    }
}
