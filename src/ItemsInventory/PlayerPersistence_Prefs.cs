/*
 * Reads and writes the player's money in PlayerPrefs and delegates the inventory to its own load
 * and save.
 */
using UnityEngine;

namespace ItemsInventory {
    public class PlayerPersistence_Prefs : MonoBehaviour {
        //doesnt exist in awake
        [HideInInspector]
        public PlayerData playerData;

        public void LoadData() {
            // With no saved value, money starts at 0.
            playerData.money = PlayerPrefs.GetInt("money", 0);


            playerData.playerInventory.LoadInventory();
        }

        public void SaveData() {
            PlayerPrefs.SetInt("money", playerData.money);

            playerData.playerInventory.SaveInventory();
        }

    }
}
