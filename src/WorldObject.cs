/*
 * An object in the world that can be collected or used. Given an inventory manager, Activate
 * either removes its instance record, adds ItemAmount of ItemID and destroys it, or opens a
 * transfer menu for its Container; without one it only raises OnInteract. StatisticsManager.Kill
 * enables one of these as loot and sets its Name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong
{
    public class WorldObject : MonoBehaviour
    {
        public string Name = "Selectable";
        public string InstanceID;
        public string Interaction = "Interact with";
        public WorldObjectType Type;
        public string Key;
        public int ItemID;
        public int ItemAmount;
        public Sprite Icon;
        public bool Danger = false;

        public UnityEvent OnInteract;

        public Container Container;

        void Start()
        {

        }

        void Update()
        {

        }

        public void Activate(InventoryManager inventoryManager)
        {
            if (inventoryManager != null)
            {
                if (Container == null)
                {
                    // The instance record and ID are removed first; Destroy takes effect at the
                    // end of the frame.
                    inventoryManager.InstanceManager.WorldObjectInstances.Remove(inventoryManager.InstanceManager.GetWorldObjectInstanceByID(InstanceID));
                    inventoryManager.InstanceManager.WorldObjectInstanceIDs.Remove(InstanceID);
                    inventoryManager.AddItem(ItemID, ItemAmount);
                    Destroy(gameObject);
                }
                else
                {
                    inventoryManager.OpenTransferMenu(Container);
                }
            }
            else
            {
                if(OnInteract != null)
                    OnInteract.Invoke();
            }
        }
    }
}
