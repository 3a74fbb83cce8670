/*
 * Runs consumption over the player's inventory and removes the items that report success. It then
 * flags the generated shop to restock on its next init.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ItemsInventory {
    public class ItemConsumer : MonoBehaviour {
		
        public void ConsumeItems() {
            // Successes are collected first and removed afterwards, so the slot list is never
            // changed while it is being enumerated.
            List<InventoryItem> removeItems = new List<InventoryItem>();
            //go through every non null item
            foreach(Inventory.ItemSlot slot in PlayerData.playerData.playerInventory.items) {
                if(slot.item != null && TryConsumeItem(slot.item)) {
                    //success
                    removeItems.Add(slot.item);
                }
            }

            foreach(InventoryItem item in removeItems) {
                PlayerData.playerData.playerInventory.RemoveItem(item);
            }

            //force new items to genreate
            GeneratedItemShop.generateOnNextInit = true;
        }

        protected bool TryConsumeItem(InventoryItem item) {
            // This matches ConsumeItem itself or any subclass. Every other item is left in place.
            if(item.GetType() == typeof(ConsumeItem) || item.GetType().IsSubclassOf(typeof(ConsumeItem))) {
                ConsumeItem citem = (ConsumeItem)item;
                return citem.Consume();
            }

            return false;
        }

    }
}
