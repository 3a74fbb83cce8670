/*
 * Holds a single persistent player object with money and an inventory. Saving and loading go
 * through a sibling persistence component.
 */
using UnityEngine;

namespace ItemsInventory{
    public class PlayerData : MonoBehaviour {
        //singleton
        public static PlayerData playerData;

        public PlayerPersistence_Prefs persistence;

        //data
        public int money;
        public Inventory playerInventory;

        protected bool loadedData = false;


        /// <summary>
        /// The first instance becomes the singleton and survives scene loads. Later duplicates are
        /// destroyed so they cannot overwrite the data.
        /// </summary>
        private void Awake() { 

            //set singleton
            if(playerData == null) {
                playerData = this;

                //get persitence and bind
                persistence = gameObject.GetComponent<PlayerPersistence_Prefs>();
                // This binds the back-reference, so the persistence component must sit on the same
                // GameObject.
                persistence.playerData = this;

                DontDestroyOnLoad(gameObject);
            }else {
                //destroy excess
                Destroy(gameObject);
            }

        }

        // Use this for initialization
        void Start() {
            LoadData();
        }

        /// <summary>
        /// The flag makes repeated calls, such as one from ItemShop before this Start runs, load
        /// only once.
        /// </summary>
        public void LoadData() {
            if (!loadedData) {
                persistence.LoadData();
                loadedData = true;
            }
        }

        public void SaveData() {
            persistence.SaveData();
        }
    }
}
