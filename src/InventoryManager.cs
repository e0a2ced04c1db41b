using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Adds items to the actor's inventory in its Statistics and opens the transfer menu for a
    /// container.
    /// </summary>
    public class InventoryManager : MonoBehaviour
    {
        public StatisticsManager Actor;
        public InstanceManager InstanceManager;

        public GameObject TransferMenu;
        public Container TransferContainer;

        /// <summary>
        /// A held item's quantity grows; a new item is appended to both parallel lists.
        /// </summary>
        public void AddItem(int itemID, int amount)
        {
            int index = Actor.Stats.InventoryItemIDs.IndexOf(itemID);
            if (index >= 0)
            {
                Actor.Stats.InventoryItemQuantities[index] += amount;
            }
            else
            {
                Actor.Stats.InventoryItemIDs.Add(itemID);
                Actor.Stats.InventoryItemQuantities.Add(amount);
            }
        }

        public void OpenTransferMenu(Container container)
        {
            TransferContainer = container;
            TransferMenu.SetActive(true);
        }
    }
}
