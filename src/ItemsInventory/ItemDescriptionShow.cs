/*
 * Defines the contract that shops use to show or hide an item description.
 */
using UnityEngine;

namespace ItemsInventory {
    public abstract class ItemDescriptionShow : MonoBehaviour {

        public abstract void ShowDescription(ItemDescription description);

        public abstract void HideDescription();

    }
}
