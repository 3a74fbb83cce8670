using UnityEngine;

namespace ItemsInventory {
    /// <summary>
    /// Description data shown as a sprite by ItemDescriptionShow_Sprite.
    /// </summary>
    public class ItemDescription_Sprite : ItemDescription {
        //the description for this item
        public Sprite descriptionSprite;

    }
}
