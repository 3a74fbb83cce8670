/*
 * Draws one shop slot as a clickable button. Clicking buys from its slot index, and hovering shows
 * that slot's description. The shop must call InitShopButton before the button is clicked or
 * hovered.
 */
using UnityEngine;
using Buttons2D;

namespace ItemsInventory {
    public class ShopButton : Button2DR_Activator {
        protected Sprite originalBaseSprite;

        public Sprite boughtButtonSprite;

        protected Inventory.ItemSlot shopSlot;
        protected Inventory.ItemSlot playerSlot;

        protected ItemShop shop;

        protected int index;

        public SpriteRenderer iconRenderer;

        public SpriteText priceText;
        public SpriteText shopAmountText; 
        public SpriteText playerAmountText;

        protected override void ButtonResponseAwake() {
            base.ButtonResponseAwake();

            // The starting sprite is captured so UpdateButton can restore it when the slot is
            // restocked.
            originalBaseSprite = GetComponent<SpriteRenderer>().sprite;
        }

        public void InitShopButton(ItemShop shop, int index) {
            this.shop = shop;
            this.index = index;
        }

        /// <summary>
        /// Stores the slots for the hover handlers and draws them; an emptied slot shows no icon or price.
        /// </summary>
        public void UpdateButton(Inventory.ItemSlot shopSlot, Inventory.ItemSlot playerSlot) {
            this.shopSlot = shopSlot;
            this.playerSlot = playerSlot;

            ShopItem item = shopSlot.item as ShopItem;
            iconRenderer.sprite = item != null ? item.icon : null;
            priceText.text = item != null ? item.value.ToString() : "";
            shopAmountText.text = shopSlot.count.ToString();
            playerAmountText.text = playerSlot != null ? playerSlot.count.ToString() : "0";
            // Once the slot count reaches 0, the bought sprite replaces the base sprite.
            GetComponent<SpriteRenderer>().sprite = shopSlot.count > 0 ? originalBaseSprite : boughtButtonSprite;
        }

        public void ShowButton() {
            // Activation happens only when the button is inactive, so calling this on a visible
            // button does nothing.
            if(!gameObject.activeSelf)
                gameObject.SetActive(true);
        }

        public void HideButton() {
            gameObject.SetActive(false);
        }

        //button actions

        public override void OnLeftClickUp() {
            // The base click handling runs before the purchase.
            base.OnLeftClickUp();

            //buy
            shop.BuyItem(index);
        }

        public override void OnHover() {
            // shopSlot stays null until UpdateButton runs, and the shop then hides the
            // description.
            shop.ShowDescription(shopSlot);
        }

        public override void OnHoverOff() {
            // The shop ignores this unless shopSlot is the slot currently showing its description.
            shop.HideDescription(shopSlot);
        }

    }
}
