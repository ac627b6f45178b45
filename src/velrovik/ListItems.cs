/*
 * Tracks the items spilled from one container. When the last one is removed, it asks
 * CaramelProcess to spawn a new container of the same type at that type's stored starting
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace velrovik
{
    public class ListItems
    {
        private List<Item> items;
        private ItemContainerType type;

        public ListItems(ItemContainerType type)
        {
            items = new List<Item>();
            this.type = type;
        }

        public void AddItem(Item item)
        {
            items.Add(item);
        }

        public void RemoveItem(Item item)
        {
            items.Remove(item);
            // This runs on every removal that leaves the list empty.
            if (items.Count == 0)
            {
                CaramelProcess.GetInstance().SpawnContainer(ItemContainer.GetStartingPosition(type),type);
            }
        }

        public ItemContainerType GetContainerType()
        {
            return type;
        }

        private List<Item> GetItems()
        {
            return items;
        }
    }
}
