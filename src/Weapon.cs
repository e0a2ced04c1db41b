/*
 * Links a weapon to its owner's equipment and stats. ToggleEnabled shows or hides it, raises the
 * matching event, sets the right-hand stance to StanceID or -1 and then resets the right-hand
 * technique.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong
{
    public class Weapon : MonoBehaviour
    {
        public EquipmentManager EquipmentManager;
        public StatisticsManager Actor;
        public PhysicalMaterial PhysicalMaterial;

        public UnityEvent OnHit;
        public UnityEvent OnEnable;
        public UnityEvent OnDisable;
        public int StanceID;

        void Start()
        {
        }

        void Update()
        {
        }

        public void ToggleEnabled(bool enabled)
        {
            gameObject.SetActive(enabled);
            // Reads activeSelf after SetActive, so the branch follows the requested state.
            if (!gameObject.activeSelf)
            {
                OnDisable.Invoke();
                EquipmentManager.UpdateStance(EquipableArea.Right, -1);
            }
            else
            {
                OnEnable.Invoke();
                EquipmentManager.UpdateStance(EquipableArea.Right, StanceID);
            }

            EquipmentManager.ResetTechnique(EquipableArea.Right);
        }
    }
}
