using UnityEngine;
using System.Collections.Generic;

namespace ItemsInventory {
    /// <summary>
    /// Singleton owning the prefab list; each saved inventory slot stores an index into itemPrefabs
    /// plus a count.
    /// </summary>
    public class InventoryPersistence_Prefs : MonoBehaviour {
        //might not be the best place to save these but... this works
        public static InventoryPersistence_Prefs invPersist;
        //to prevent needing to load a serialized item prefab, or have the item destroyed. use this to load the prefab item
        public List<InventoryItem> itemPrefabs;

        /// <summary>
        /// Only the first instance survives scene loads, so saved indices always resolve against
        /// its itemPrefabs list.
        /// </summary>
        private void Awake() {
            if (invPersist == null) {
                //make singleton otherwise destroy, so as not to overwrite persistence
                invPersist = this;
                DontDestroyOnLoad(gameObject);
            } else {
                Destroy(gameObject);
            }
        }

        public void LoadData(Inventory inventory) {
            string slotsKey = inventory.persistenceIdentifier + ":slots";

            // A missing key reads as 0, so an inventory that was never saved loads no slots.
            int totalItemSlots = PlayerPrefs.GetInt(slotsKey);

            for(int i = 0; i < totalItemSlots; i++) {
                
                string itemKey = inventory.persistenceIdentifier + ":" + i + ":item";
                int itemIndex = PlayerPrefs.GetInt(itemKey);
                InventoryItem newItemPrototype = null;

                // A saved index of -1 marks an empty slot and leaves the prototype null.
                if(itemIndex >= 0) {
                    // This is a position in itemPrefabs, so reordering that list makes old saves
                    // load different items.
                    newItemPrototype = itemPrefabs[itemIndex];
                }

                //get count
                string countKey = inventory.persistenceIdentifier + ":" + i + ":count";
                int count = PlayerPrefs.GetInt(countKey);

                //slot is null if the item did not fit
                Inventory.ItemSlot itemSlot = inventory.AddItemAt(newItemPrototype, i, count);

                //if we added an item we might need to load the item
                if (itemSlot != null && itemSlot.item != null) {
                    // Per-item keys are "<id>:<slot>:" plus a suffix, e.g. "shop:2:value" for a
                    // ShopItem.
                    itemSlot.item.LoadData(inventory.persistenceIdentifier + ":" + i + ":");
                }
            }
        }

        public void SaveData(Inventory inventory) {

            string slotsKey = inventory.persistenceIdentifier + ":slots";
            //save total item slot number
            PlayerPrefs.SetInt(slotsKey, inventory.itemSlotCount);

            for(int i = 0; i < inventory.itemSlotCount; i++) {
                Inventory.ItemSlot itemSlot = inventory.GetItemSlot(i);

                //store key
                string itemKey = inventory.persistenceIdentifier + ":" + i + ":item";

                // Stays -1 when the slot is empty or its original is not in itemPrefabs; loading
                // then treats the slot as empty.
                int itemIndex = -1;
                if (itemSlot.item != null) {
                    //find index of item
                    for (int j = 0; j < itemPrefabs.Count; j++) {
                        // Matches on FindOriginal(), so a live instance maps to the prefab it came
                        // from.
                        if (itemSlot.item.FindOriginal () == itemPrefabs [j]) {
                            itemIndex = j;
                            break;
                        }
                    }
                }

                //save the item index
                PlayerPrefs.SetInt(itemKey, itemIndex);

                //store count key, so we know where to find data later
                string countKey = inventory.persistenceIdentifier + ":" + i + ":count";

                //save count
                PlayerPrefs.SetInt(countKey, itemSlot.count);

                if (itemSlot.item != null) {
                    //call save data for the item
                    itemSlot.item.SaveData(inventory.persistenceIdentifier + ":" + i + ":");
                }

            }

            //save
            PlayerPrefs.Save();
        }
    }
}
