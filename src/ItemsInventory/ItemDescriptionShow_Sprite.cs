/*
 * Displays a description's sprite through a renderer, and hides it by disabling that renderer.
 */
using UnityEngine;

namespace ItemsInventory {
    public class ItemDescriptionShow_Sprite : ItemDescriptionShow {
        //a renderer to display the description
        public SpriteRenderer descriptionRenderer;

        /// <summary>
        /// The renderer starts disabled, so nothing shows until a hover calls ShowDescription.
        /// </summary>
        private void Awake() {

            //hide
            HideDescription();
        }

        /// <summary>
        /// This expects an ItemDescription_Sprite, because the as-cast yields null for any other
        /// subclass.
        /// </summary>
        public override void ShowDescription(ItemDescription description) {

            //display the description
            descriptionRenderer.sprite = (description as ItemDescription_Sprite).descriptionSprite;

            //enable renderer
            descriptionRenderer.enabled = true;
        }

        public override void HideDescription() {

            //hide
            descriptionRenderer.enabled = false;
        }

    }
}
