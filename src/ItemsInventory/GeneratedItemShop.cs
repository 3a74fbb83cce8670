/*
 * Fills the shop inventory with items picked at random by weight, but only when the static flag or
 * the debug switch is set. That flag is set elsewhere after the player consumes items. Each draw
 * excludes entries already created, so no entry is picked twice. Prices come from each entry's own
 * range. Returning true makes the base shop save the new inventory.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ItemsInventory {
    public class GeneratedItemShop : ItemShop {

        public List<GenerateItem> generateItems;

        public int minGenerate;
        public int maxGenerate;

        public static bool generateOnNextInit = false;

        public bool GENERATEDEBUG = false;

        protected override bool InitShopInventory() {

            if(generateOnNextInit || GENERATEDEBUG) {
                generateOnNextInit = false;

                //clear items
                shopInventory.ClearAllItems();

                // The int overload of Random.Range excludes its max, so the +1 lets maxGenerate
                // itself be drawn.
                int generateNumber = Random.Range(minGenerate, maxGenerate + 1);

                for(int n = 0; n < generateNumber; n++) {

                    //generate
                    float totalChance = 0f;
                    // The total is recomputed on each pass because entries created on earlier
                    // passes drop out of the weighting.
                    foreach(GenerateItem itemGen in generateItems) {
                        if(!itemGen.created)
                            totalChance += itemGen.chance;
                    }

                    float value = Random.Range(0f, totalChance);

                    float totalGen = 0f;
                    foreach (GenerateItem itemGen in generateItems) {
                        if (!itemGen.created) {
                            totalGen += itemGen.chance;
                            // This is a cumulative weight walk. With uncreated chances 1 and 3,
                            // the total is 4. A value of 2.5 passes the first entry (1 < 2.5) and
                            // picks the second (4 >= 2.5).
                            if(totalGen >= value) {
                                //this is it
                                ShopItem newItem = itemGen.item.CreateInstance() as ShopItem;
                                // The int Random.Range excludes maxPrice, so prices run from
                                // minPrice to maxPrice - 1.
                                newItem.value = (Random.Range(itemGen.minPrice, itemGen.maxPrice));
                                shopInventory.AddItem(newItem);
                                itemGen.created = true;
                                break;
                            }
                        }
                    }


                }

                return true;
            }else {
                return false;
            }

            
        }

        [System.Serializable]
        public class GenerateItem {
            public ShopItem item;

            public float chance;

            public int minPrice;
            public int maxPrice;

            /// <summary>
            /// This marks the entry as used so that later draws skip it. With every entry created,
            /// no item is added.
            /// </summary>
            [HideInInspector]
            public bool created = false;
        }
    }
}
