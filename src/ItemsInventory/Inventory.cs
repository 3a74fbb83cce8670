using System;
using System.Collections.Generic;
using UnityEngine;

namespace ItemsInventory
{
	/// <summary>
	/// Slots live in items. With allowEmptySlots, an emptied slot stays in place with a null item.
	/// Without it, a slot emptied under removeZeroCount is taken out of the list, which shifts
	/// later indices.
	/// </summary>
	public class Inventory : MonoBehaviour
	{
		public string persistenceIdentifier;
		public List<ItemSlot> items;
		/// <summary>
		/// Any value of zero or below means unlimited, since every check tests maxItemSlots &gt; 0
		/// or &lt;= 0.
		/// </summary>
		public int maxItemSlots = 0; //0 = no limit

		public StackType stackingType;
		public enum StackType
		{
			noStack,				//do not allow stacking
			singleStack,			//only allow items in a single slot stack
			multiStack,				//allow items of the same type in multiple stacks
		}

		public bool allowEmptySlots;	//enables use of non-contiguous item slots
		public bool instancedItems;		//allows use of instances of item, instead of only using a single instance of item
		public bool removeZeroCount;	//remove items from inventory when count is zero

		public BaseDelegate onInventoryChange;

		public int itemSlotCount
		{
			get { return items.Count; }
		}

		//==========================================================================================
		//editor
		//==========================================================================================

		private void Awake()
		{
			// The slot list is padded or trimmed here so it already fits the limit before other
			// code indexes into it.
			AssembleInventory();
		}

		//==========================================================================================
		//protected
		//==========================================================================================

		protected void AssembleInventory()
		{
			//add missing item slots...
			if (allowEmptySlots && maxItemSlots > 0 && items.Count < maxItemSlots)
			{
				//fill slots
				int missing = maxItemSlots - items.Count;
				// Padding only happens with allowEmptySlots. Trimming drops slots from the end
				// along with their items. For example, a limit of 4 with 6 slots removes indices 5
				// and 4.
				for (int i = 0; i < missing; i++)
				{
					items.Add(new ItemSlot());
				}
			}
			//remove extra inventory slots if exceeding maximum limit...
			else if (maxItemSlots > 0 && items.Count > maxItemSlots)
			{
				//remove extra inventory slots
				while (items.Count > maxItemSlots)
				{
					items.RemoveAt(items.Count - 1);
				}
			}
		}

		public void ClearAllItems()
		{
			// Items are gathered first because RemoveItem can remove slots from items, which would
			// break a foreach over that list.
			List<InventoryItem> itemsToClear = new List<InventoryItem>();

			foreach (ItemSlot itemSlot in items)
			{
				if (itemSlot.item != null)
				{
					itemsToClear.Add(itemSlot.item);
				}
			}
			// Forcing removeZeroCount makes every slot release its item, whatever the setting. The
			// setting is restored afterwards.
			bool save = removeZeroCount;
			removeZeroCount = true;
			foreach (InventoryItem clearItem in itemsToClear)
			{
				RemoveItem(clearItem);
			}
			removeZeroCount = save;
		}

		//==========================================================================================
		//item slots
		//==========================================================================================

		public ItemSlot GetItemSlot(int i)
		{
			// Asking for an index past the end grows the list up to it. With 3 slots, i = 5 adds
			// slots 3, 4 and 5. Negative indices and indices at or past a positive limit return
			// null.
			if (i >= 0)
			{
				//item exists, return slot
				if (i < items.Count)
				{
					return items[i];
				}
				//no item exists, check if inventory has more open slots...
				else if (maxItemSlots <= 0 || i < maxItemSlots)
				{
					//fill slots
					int missing = i - items.Count + 1;
					for (int j = 0; j < missing; j++)
					{
						items.Add(new ItemSlot());
					}
					return items[i];
				}
			}
			return null;
		}

		public ItemSlot GetItemSlot(InventoryItem item)
		{
			//find item (look at type)
			foreach (ItemSlot itemSlot in items)
			{
				if (CompareItems(itemSlot.item, item))
				{
					return itemSlot;
				}
			}
			return null;
		}

		public List<ItemSlot> GetItemSlots(InventoryItem item)
		{
			List<ItemSlot> itemSlots = new List<ItemSlot>();
			foreach (ItemSlot itemSlot in items)
			{
				if (CompareItems(itemSlot.item, item))
				{
					itemSlots.Add(itemSlot);
				}
			}
			return itemSlots;
		}

		public ItemSlot AddItem(InventoryItem item)
		{
			return AddItem(item, 1);
		}
		/// <summary>
		/// Stacking only applies to non-instanced items. maxStack &lt;= 0 means an unlimited stack.
		/// With maxStack 10, count 8 and amount 3, 11 exceeds 10, so no stack is used. The item
		/// then goes to an empty or new slot, or under singleStack the call returns null. It also
		/// returns null when the slot limit is reached.
		/// </summary>
		public ItemSlot AddItem(InventoryItem item, int amount)
		{
			ItemSlot itemSlot = null;
			//add to item stack?
			if (stackingType != StackType.noStack && !instancedItems)
			{
				foreach (ItemSlot slot in items)
				{
					//do not add empty items
					if (item != null)
					{
						//same item...
						if (CompareItems(slot.item, item))
						{
							//add to stack?
							//not maxed out...
							if (item.maxStack <= 0 || (slot.count + amount <= item.maxStack))
							{
								itemSlot = slot;
								break;
							}
							//do not rollover items
							else if (stackingType == StackType.singleStack)
							{
								return null;
							}
						}
					}
				}
			}

			//do not have empty itemSlot...
			if (itemSlot == null)
			{
				//look for first empty position if allows noncontiguous slots
				if (allowEmptySlots)
				{
					foreach (ItemSlot slot in items)
					{
						if (slot.item == null)
						{
							itemSlot = slot;
							break;
						}
					}
				}
				//no empty slot...
				if (itemSlot == null)
				{
					//extend slots if posible
					if (maxItemSlots <= 0 || items.Count < maxItemSlots)
					{
						itemSlot = new ItemSlot();
						items.Add(itemSlot);
					}
				}
			}

			//item slot ready...
			if (itemSlot != null)
			{
				//add item to slot
				SetItem(itemSlot, item);
				itemSlot.count += amount;
				//reparent item
				if (instancedItems && itemSlot.item != null)
				{
					// Instances are parented under the inventory so they move and get destroyed
					// with it.
					itemSlot.item.transform.parent = transform;
				}
				//call delegate
				if (onInventoryChange != null)
				{
					onInventoryChange ();
				}
			}
			return itemSlot;
		}

		public ItemSlot AddItemAt(InventoryItem item, int index)
		{
			return AddItemAt(item, index, 1);
		}
		public ItemSlot AddItemAt(InventoryItem item, int index, int amount)
		{
			ItemSlot itemSlot = GetItemSlot(index);
			return AddItemAt(item, itemSlot, amount);
		}

		public ItemSlot AddItemAt(InventoryItem item, ItemSlot slot)
		{
			return AddItemAt(item, slot, 1);
		}
		public ItemSlot AddItemAt(InventoryItem item, ItemSlot slot, int amount)
		{
			// A slot accepts the item when it is empty, when the item is null, or when it holds
			// the same type and items are not instanced.
			if (slot.item == null || item == null || CompareItems(slot.item, item) && !instancedItems)
			{
				if(item != null && item.maxStack > 0)
				{
					// Adds only what fits. With maxStack 5, count 3 and amount 4, only 2 are
					// added.
					amount = Mathf.Min (amount, item.maxStack - slot.count);
				}
				//add item to slot
				SetItem(slot, item);
				slot.count += amount;
				//check if we need to add as child
				if (instancedItems && slot.item != null)
				{
					slot.item.transform.parent = transform;
				}
				//call delegate
				if (onInventoryChange != null)
				{
					onInventoryChange ();
				}
				return slot;
			}
			return null;
		}

		protected void SetItem(ItemSlot slot, InventoryItem item)
		{
			if (item == null)
			{
				slot.item = null;
			}
			else
			{
				//if we are using item instances...
				if (instancedItems)
				{
					//if no original, this is the original, don't clone it...
					if (item.original == null)
					{
						slot.item = item.CreateInstance();
					}
					//already an instance, use existing...
					else
					{
						slot.item = item;
					}
				}
				//not using instances...
				else
				{
					slot.item = item.FindOriginal();
				}

				if (slot.item != null)
				{
					slot.item.AddToInventory();
				}
			}
		}


		//return false if did not remove all items specified
		public bool RemoveItem(InventoryItem item)
		{
			return RemoveItem (item, -1);
		}

		//return false if did not remove all items specified
		public bool RemoveItem(InventoryItem item, int amount)
		{
			bool result = false;
			for (int i = 0; i < items.Count; i++)
			{
				ItemSlot itemSlot = items[i];
				if (item != null && itemSlot.item != null && CompareItems(itemSlot.item, item))
				{
					result = true;
					//remove all
					if (amount < 0)
					{
						itemSlot.count = 0;
					}
					//remove partial item amount
					else
					{
						int remove = Mathf.Min(itemSlot.count, amount);
						amount -= remove;
						itemSlot.count -= remove;
					}
					//auto remove
					if (CheckRemoveSlot(itemSlot))
					{
						// The current slot was removed, so the next one has shifted into index i.
						i--;
					}
					//done?
					if (amount == 0)
					{
						break;
					}
				}
			}

			//call delegate
			if (result && onInventoryChange != null)
			{
				onInventoryChange();
			}

			//return success after removing items (a negative amount removed all of them)
			if (amount <= 0)
			{
				return true;
			}
			return false;
		}

		public InventoryItem RemoveItemAt(int index)
		{
			return RemoveItemAt(index, 1);
		}
		public InventoryItem RemoveItemAt(int index, int amount)
		{
			ItemSlot itemSlot = GetItemSlot(index);
			return RemoveItemAt(itemSlot, amount);
		}

		//remove one item form stack
		public InventoryItem RemoveItemAt(ItemSlot slot)
		{
			return RemoveItemAt (slot, 1);
		}

		//remove amount of items from stack
		public InventoryItem RemoveItemAt(ItemSlot slot, int amount)
		{	//remove selected items from stack
			// Returns the item the slot held, even if the slot was cleared afterwards.
			InventoryItem result = slot.item;
			int remove = Mathf.Min(slot.count, amount);
			slot.count -= remove;

			//auto remove empty slots
			CheckRemoveSlot(slot);

			//call delegate
			if (remove > 0 && onInventoryChange != null)
			{
				onInventoryChange();
			}

			return result;
		}	

		/// <summary>
		/// Returns true only when the slot left the list, so callers looping by index must step
		/// back.
		/// </summary>
		protected bool CheckRemoveSlot(ItemSlot slot)
		{
			//auto remove empty slots
			if (slot.count == 0 && removeZeroCount)
			{
				if (slot.item != null)
				{
					slot.item.RemoveFromInventory();
				}
				//clear out slot
				if (allowEmptySlots)
				{
					slot.item = null;
				}
				else
				{
					items.Remove(slot);
					return true;
				}
			}
			return false;
		}

		protected bool CompareItems(InventoryItem itemA, InventoryItem itemB)
		{
			//for now, they are the same if the prefab is the same
			if (itemA != null && itemB != null)
			{
				// Roots are compared, so an instance matches its prefab. A null on either side
				// never matches.
				return itemA.FindOriginal() == itemB.FindOriginal();
			}
			return false;
		}

		public ItemSlot FindItemSlotMatching(InventoryItem otherItem)
		{
			//no findings...
			if (otherItem == null || otherItem == null)
				return null;

			//look through item slots
			foreach (ItemSlot itemSlot in items)
			{
				//compare items
				if (itemSlot.item != null
				    && itemSlot.item.FindOriginal() == otherItem.FindOriginal())
				{
					return itemSlot;
				}
			}
			return null;
		}

		public void LoadInventory()
		{
			InventoryPersistence_Prefs.invPersist.LoadData(this);
		}

		public void SaveInventory()
		{
			InventoryPersistence_Prefs.invPersist.SaveData(this);
		}

		[Serializable]
		public class ItemSlot
		{
			public InventoryItem item;
			public int count;
		}

	}
}
