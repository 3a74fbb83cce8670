/*
 * Runs a shop backed by its own Inventory. On start it loads that inventory, then lets subclasses
 * refill it and saves only if they report a change. It then binds each ShopButton to a slot index.
 * Buttons call back into BuyItem and into the description methods. A purchase moves the item into
 * the player inventory, deducts money, saves both inventories and refreshes that one button.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ItemsInventory {
    public class ItemShop : MonoBehaviour {
        //all our buttons
        public List<ShopButton> shopButtons;
        public ItemDescriptionShow descriptionShow;

        /// <summary>
        /// This remembers which slot's description is visible, so a hover-off from a different
        /// button does not hide it.
        /// </summary>
        protected Inventory.ItemSlot shownDescriptionSlot;

        public int minShowCount = 2;

        public Inventory shopInventory;

        private void Start() {
            StartItemShop();
        }

        /// <summary>
        /// The order matters: load, then let the subclass overwrite the inventory, then save, then
        /// draw the buttons from the result.
        /// </summary>
        protected void StartItemShop() {

            //need to load inventory here unfortunately. just in case the shop isnt handled in awake
            shopInventory.LoadInventory();

            //call initalizer. inherrit and replace
            if (InitShopInventory()) {
                shopInventory.SaveInventory();
            }

            //init buttons
            InitAllButtons();
        }

        /// <summary>
        /// Subclasses return true when they changed the inventory, which triggers a save.
        /// </summary>
        protected virtual bool InitShopInventory() {
            //do nothing here. return false to not save
            return false;
        }

        protected virtual void InitAllButtons() {
            // Player data is loaded here because the shop's Start may run before PlayerData's
            // Start. The guard inside LoadData keeps this from loading twice.
            PlayerData.playerData.LoadData();

            for(int i = 0; i < shopButtons.Count; i++) {
                //init button
                shopButtons[i].InitShopButton(this, i);

                // Buttons beyond the shop's slot count are hidden. For example, 5 buttons over 3
                // slots hide buttons 3 and 4.
                if(i < shopInventory.itemSlotCount) {
                    Inventory.ItemSlot shopSlot = shopInventory.GetItemSlot(i);

                    //find player slot
                    Inventory.ItemSlot playerSlot = PlayerData.playerData.playerInventory.FindItemSlotMatching(shopSlot.item);

                    // The player slot may be null when the player owns none of this item, and the
                    // button then shows 0.
                    shopButtons[i].UpdateButton(shopSlot, playerSlot);
                }else {
                    shopButtons[i].HideButton();
                }

                
            }
        }

        public void ShowDescription(Inventory.ItemSlot slot) {
            if(descriptionShow != null) {

                shownDescriptionSlot = slot;

                // A null slot, or an item that is not a ShopItem, falls through to hiding the
                // description.
                ShopItem item = slot != null ? slot.item as ShopItem : null;

                if(item != null && item.itemDescription != null) {
                    descriptionShow.ShowDescription(item.itemDescription);
                }else {
                    descriptionShow.HideDescription();
                }

            }
        }

        public void HideDescription(Inventory.ItemSlot slot) {
            // Only the slot that last showed a description may hide it.
            if(descriptionShow != null && slot == shownDescriptionSlot) {
                descriptionShow.HideDescription();
            }
        }

        protected void ItemBought(int i, Inventory.ItemSlot playerSlot) {
            shopInventory.SaveInventory();

            Inventory.ItemSlot shopSlot = shopInventory.GetItemSlot(i);

            //update button
            shopButtons[i].UpdateButton(shopSlot, playerSlot);
        }

        public void BuyItem(int i) {
            Inventory.ItemSlot slot = shopInventory.GetItemSlot(i);

            // Empty slots are ignored, so clicking an already-bought button does nothing.
            if(slot.count > 0) {
                ShopItem item = slot.item as ShopItem;

                if(item != null) {
                    //check price
                    if(PlayerData.playerData.money >= item.value) {
                        //yes
                        

                        //add to player inventory
                        Inventory.ItemSlot slotProto = PlayerData.playerData.playerInventory.AddItem(item);
                        // A null result means the player inventory could not take the item, so no
                        // money is taken and nothing changes.
                        if (slotProto != null) { 
                            //take the money
                            PlayerData.playerData.money -= item.value;
                            PlayerData.playerData.SaveData();

                            // The slot is removed only after the player data is saved. ItemBought
                            // then saves the shop inventory and redraws this button with the
                            // player's new slot.
                            shopInventory.RemoveItemAt(i);

                            ItemBought(i, slotProto);
                        }
                    }
                }
            }
        }
    }
}
