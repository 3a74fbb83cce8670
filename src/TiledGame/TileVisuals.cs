using UnityEngine;

namespace TiledGame
{
    /// <summary>
    /// Draws the BaseTile on the same object; subclasses decide how in UpdateVisuals.
    /// </summary>
    public class TileVisuals : MonoBehaviour
    {
        protected BaseTile renderTile;

        void Awake()
        {
            renderTile = GetComponent<BaseTile>();
        }

        /// <summary>
        /// Called whenever the tile or one of its neighbours changes.
        /// </summary>
        public virtual void UpdateVisuals()
        {
        }
    }
}
