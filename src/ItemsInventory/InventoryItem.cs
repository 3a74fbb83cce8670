using UnityEngine;

namespace ItemsInventory
{
	public class InventoryItem : MonoBehaviour
	{
		[HideInInspector]
		public InventoryItem original;
		[HideInInspector]
		public int inventoryCount;
		public string friendlyName;
		public ItemDescription itemDescription;
		/// <summary>
		/// A value of zero or below means no stack limit for the inventory.
		/// </summary>
		public int maxStack = 1;

		public InventoryItem CreateInstance()
		{
			//create item
			GameObject newItem = (GameObject)GameObject.Instantiate(gameObject, Vector3.zero, Quaternion.identity);
			InventoryItem newInventoryItem = newItem.GetComponent<InventoryItem>();

			//tag original...
			newInventoryItem.original = FindOriginal();

			return newInventoryItem;
		}

		public InventoryItem FindOriginal()
		{
			return FindOriginal(this);
		}

		public InventoryItem FindOriginal(InventoryItem item)
		{
			if (item.original == null)
			{
				return item;
			}
			return FindOriginal(item.original);
		}

		public void AddToInventory()
		{
			//only track instances items are borrowed from the original prefab...
			if (original != null)
			{
				inventoryCount++;
			}

		}

		public void RemoveFromInventory()
		{
			//only track instances items are borrowed from the original prefab...
			if (original != null)
			{
				inventoryCount--;
				// An instance is destroyed once its last slot lets go of it. Originals are never
				// destroyed here.
				if (inventoryCount == 0)
				{
					//destroy instances items...
					Destroy(gameObject);
				}
			}
		}

		//save and load...
		public virtual void SaveData(string baseKey)
		{
		}

		public virtual void LoadData(string baseKey)
		{
		}
	}
}
