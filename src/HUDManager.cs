using System.Collections.Generic;
using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Holds the values the HUD shows and shows a group of its elements for a while.
    /// </summary>
    public class HUDManager : MonoBehaviour
    {
        public float HealthDisplayValue;
        public float StaminaDisplayValue;
        public float MagicDisplayValue;

        /// <summary>
        /// One object per HUDGroup value, in the enum's order.
        /// </summary>
        public GameObject[] UIGroups;

        private Dictionary<HUDGroup, float> hideTimes = new Dictionary<HUDGroup, float>();

        void Update()
        {
            foreach (KeyValuePair<HUDGroup, float> hideTime in hideTimes)
            {
                if (Time.time >= hideTime.Value)
                    UIGroups[(int)hideTime.Key].SetActive(false);
            }
        }

        /// <summary>
        /// Shows the group now; Update hides it again once that many seconds have passed.
        /// </summary>
        public void DisplayUIGroup(HUDGroup group, int seconds)
        {
            UIGroups[(int)group].SetActive(true);
            hideTimes[group] = Time.time + seconds;
        }
    }
}
