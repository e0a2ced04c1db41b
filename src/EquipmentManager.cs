using System.Collections.Generic;
using UnityEngine;

namespace SiegeSong
{
    /// <summary>
    /// Holds the equipment of each area and the techniques it carries; switches an area's current
    /// equipment and technique, uses the technique, and sets the area's stance on the animator.
    /// </summary>
    public class EquipmentManager : MonoBehaviour
    {
        public Animator Animator;

        public List<Weapon> LeftEquipment;
        public List<Weapon> RightEquipment;
        public List<Weapon> AbilityEquipment;

        /// <summary>
        /// A technique belongs to its Weapon and to the area in its EquipSlots.
        /// </summary>
        public List<Technique> Techniques;

        /// <summary>
        /// Indexed by EquipableArea; the first equipment and technique of each area are current at
        /// start.
        /// </summary>
        private int[] equipmentIndexes = new int[3];
        private int[] techniqueIndexes = new int[3];

        public void NextLeftEquip()
        {
            nextEquip(EquipableArea.Left);
        }
        public void NextRightEquip()
        {
            nextEquip(EquipableArea.Right);
        }
        public void NextAbilityEquip()
        {
            nextEquip(EquipableArea.Ability);
        }

        public void NextLeftTechnique()
        {
            nextTechnique(EquipableArea.Left);
        }
        public void NextRightTechnique()
        {
            nextTechnique(EquipableArea.Right);
        }
        public void NextAbilityTechnique()
        {
            nextTechnique(EquipableArea.Ability);
        }

        public void UseLeft()
        {
            use(EquipableArea.Left);
        }
        public void UseRight()
        {
            use(EquipableArea.Right);
        }
        public void UseAbility()
        {
            use(EquipableArea.Ability);
        }

        /// <summary>
        /// Sets the animator's LeftStance, RightStance or AbilityStance.
        /// </summary>
        public void UpdateStance(EquipableArea area, int stanceID)
        {
            Animator.SetInteger(area + "Stance", stanceID);
        }

        public void ResetTechnique(EquipableArea area)
        {
            techniqueIndexes[(int)area] = 0;
        }

        private List<Weapon> equipmentOf(EquipableArea area)
        {
            return area == EquipableArea.Left ? LeftEquipment : area == EquipableArea.Right ? RightEquipment : AbilityEquipment;
        }

        private List<Technique> techniquesOf(EquipableArea area)
        {
            List<Weapon> equipment = equipmentOf(area);
            if (equipment.Count == 0)
                return new List<Technique>();
            Weapon current = equipment[equipmentIndexes[(int)area]];
            return Techniques.FindAll(technique => technique.Weapon == current && technique.EquipSlots == area);
        }

        /// <summary>
        /// Hides the current equipment and shows the next, wrapping after the last.
        /// </summary>
        private void nextEquip(EquipableArea area)
        {
            List<Weapon> equipment = equipmentOf(area);
            if (equipment.Count == 0)
                return;

            equipment[equipmentIndexes[(int)area]].ToggleEnabled(false);
            equipmentIndexes[(int)area] = (equipmentIndexes[(int)area] + 1) % equipment.Count;
            equipment[equipmentIndexes[(int)area]].ToggleEnabled(true);
        }

        private void nextTechnique(EquipableArea area)
        {
            int count = techniquesOf(area).Count;
            if (count > 0)
                techniqueIndexes[(int)area] = (techniqueIndexes[(int)area] + 1) % count;
        }

        private void use(EquipableArea area)
        {
            List<Technique> techniques = techniquesOf(area);
            if (techniques.Count > 0)
                techniques[techniqueIndexes[(int)area] % techniques.Count].Use();
        }
    }
}
