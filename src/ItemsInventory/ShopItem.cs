/*
 * Adds an icon and a price to inventory items, and saves the price under the slot's key prefix.
 */
using UnityEngine;

namespace ItemsInventory {
    public class ShopItem : InventoryItem {
        public Sprite icon;

        //cost value
        public int value;

        //save value
        public override void SaveData(string baseKey) {
            // For example, the base key "player:2:" stores the price under "player:2:value".
            PlayerPrefs.SetInt(baseKey + "value", value);
        }

        public override void LoadData(string baseKey) {
            // With no saved key, the price loads as 0.
            value = PlayerPrefs.GetInt(baseKey + "value", 0);
        }
    }
}
