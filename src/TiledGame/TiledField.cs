using UnityEngine;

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
        /// Fired once in the Update after tiles were set or removed, during generation too: a whole
        /// line and its room fills count and score before XonGame can call the round won.
        /// </summary>
        public BaseDelegate onTileChange;

        [HideInInspector]
        public bool tilesChanged;

        protected TileSpot[,] spots;

        /// <summary>
        /// The spots are made on waking, so they are there before the first generation: a gold level
        /// places its power-up while the round sets up, before the field is generated.
        /// </summary>
        void Awake()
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

        /// <summary>
        /// Places standardData.borderTile on the outer ring and standardData.openTile inside. Later
        /// calls (a restart) replace the tiles in the same spots.
        /// </summary>
        public void GenerateField()
        {
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    bool edge = (x == 0) || (y == 0) || (x == width - 1) || (y == height - 1);

                    spots[x, y].SetTile(edge ? standardData.borderTile : standardData.openTile);
                }
            }
        }

        void Update()
        {
            if (tilesChanged)
            {
                tilesChanged = false;

                if (onTileChange != null)
                    onTileChange();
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
