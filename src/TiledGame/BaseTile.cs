using UnityEngine;

namespace TiledGame
{
    /// <summary>
    /// A tile prefab, or an instance of one placed in a TileSpot.
    /// </summary>
    public class BaseTile : MonoBehaviour
    {
        /// <summary>
        /// The prefab this instance was made from; set by TileSpot.SetTile.
        /// </summary>
        [HideInInspector]
        public BaseTile original;

        /// <summary>
        /// The spot holding this tile; null once the tile is replaced or removed.
        /// </summary>
        public TileSpot spot;

        /// <summary>
        /// Makes its spot solid ground: the player's line ends on it and room fills stop at it. The
        /// fence line's XonCreationTile is solid too, so a fill stops at the line.
        /// </summary>
        public bool solid;

        public bool border;

        /// <summary>
        /// Drawn as solid by neighbouring tile visuals.
        /// </summary>
        public bool solidVisible;

        protected SpriteRenderer tileRenderer;
        protected TileVisuals visuals;

        void Awake()
        {
            tileRenderer = GetComponent<SpriteRenderer>();
            visuals = GetComponent<TileVisuals>();
        }

        /// <summary>
        /// Redraws through the tile's TileVisuals; a tile without one keeps its plain sprite.
        /// </summary>
        public void UpdateVisuals()
        {
            if (visuals != null)
                visuals.UpdateVisuals();
        }
    }
}
