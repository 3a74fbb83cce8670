/*
 * Declares an empty base for item descriptions that displays can show.
 */
using UnityEngine;

namespace ItemsInventory {
    public abstract class ItemDescription : MonoBehaviour {
        

    }
}
