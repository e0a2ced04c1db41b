using System.Collections.Generic;
using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Keeps the placement record and the ID of every world object instance in the world.
    /// </summary>
    public class InstanceManager : MonoBehaviour
    {
        public List<WorldObjectPlacement> WorldObjectInstances;
        public List<string> WorldObjectInstanceIDs;

        /// <summary>
        /// The placement whose InstanceID reads as the given ID, or null.
        /// </summary>
        public WorldObjectPlacement GetWorldObjectInstanceByID(string id)
        {
            return WorldObjectInstances.Find(instance => instance.InstanceID.ToString() == id);
        }
    }
}
