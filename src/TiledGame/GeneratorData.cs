using UnityEngine;

namespace TiledGame
{
    /// <summary>
    /// What TiledField.GenerateField lays out: a ring of borderTile around an interior of openTile.
    /// A component, so that a level without its own data leaves the reference empty.
    /// </summary>
    public class GeneratorData : MonoBehaviour
    {
        public BaseTile borderTile;
        public BaseTile openTile;
    }
}
