/*
 * Declares a shop item whose subclasses define their own consume behavior.
 */
using UnityEngine;

namespace ItemsInventory {
    public abstract class ConsumeItem : ShopItem {

        public abstract bool Consume();

    }
}
