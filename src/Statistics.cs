/*
 * Serializable record of one actor: identity, saved position and rotation, vitals and their
 * recovery rates, inventory lists, int-keyed relation, reputation and quest maps, skills,
 * attributes and appearance. The constructor creates only the three inventory lists;
 * StatisticsManager.InitializeStats creates the maps and fills skills and attributes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SiegeSong
{
    [System.Serializable]
    public class Statistics
    {
        public int ID;
        public string ActorInstanceID;
        public string SpeciesKey = "_Human";
        public string FirstName = "Human";
        public string LastName = "Being";

        /// <summary>
        /// Overwritten from the actor's transform every frame by StatisticsManager.Update.
        /// </summary>
        public float LocationX;
        public float LocationY;
        public float LocationZ;
        public float RotationX;
        public float RotationY;
        public float RotationZ;

        public bool Alive = true;
        public bool IsPlayer = true;
        public int NoiseBeingProduced = 2;
        /// <summary>
        /// Amounts added per frame, not per second, by StatisticsManager.Update.
        /// </summary>
        public float StaminaRecoveryRate = 0.2f;
        public float MagicRecoveryRate = 0.2f;
        public float HealthRecoveryRate = 0.2f;

        public List<int> InventoryItemIDs;
        public List<int> InventoryItemQuantities;
        public List<int> ActiveInventoryItemIDs;

        public Dictionary<int, int> RespectForActor;
        public Dictionary<int, int> AdmirationForActor;
        public Dictionary<int, int> SuspicionOfActor;
        public Dictionary<int, int> FactionRank;
        public Dictionary<int, int> RegionalBounty;
        public Dictionary<int, int> RegionalFame;
        public Dictionary<int, int> QuestStates;

        /// <summary>
        /// Attribute keys 0 to 8, each set to 10 by InitializeStats.
        /// </summary>
        public Dictionary<int, int> Attributes;

        /// <summary>
        /// Skill category 0 to 3, then skill 0 to 8 within it, each set to 5 by InitializeStats.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> SkillValueCategories;

        public Dictionary<string, float> Blendshapes;

        public int HairstyleID;
        public int FacialHairID;
        public int FacialDetailID;
        public int HairColorR;
        public int HairColorG;
        public int HairColorB;
        public int HairColorA;

        public int MaxHealth = 100;
        public int MaxStamina = 100;
        public int MaxMagic = 100;
        public float Health = 100;
        public float Stamina = 100;
        public float Magic = 100;

        /// <summary>
        /// Added to StaminaRecoveryRate as the per-frame sprint drain in Motor.Update.
        /// </summary>
        public int SprintCost = 2;

        public bool Recoil;
        public int VisualStealthRating;

        public bool InCombat;
        /// <summary>
        /// StatisticsManager.ReceiveStagger raises these in order, Staggered, then OffBalance, then
        /// Fallen; an unprotected hit while OffBalance deals ten times the damage.
        /// </summary>
        public bool Staggered;
        public bool OffBalance;
        public bool Fallen;
        public bool Invincible;

        public int Hunger;
        public int Thirst;
        public int Exhaustion;

        public int Heat;
        public int CarryWeight;
        public int MaxCarryWeight = 100;
        public int Gold;

        public int Level = 1;
        public int Experience = 0;
        public int ExperienceToNextLevel = 1000;

        /// <summary>
        /// Recorded increments from ExpendStamina and ExpendMagic with increment set; the
        /// constructor does not create these lists.
        /// </summary>
        public List<int> StaminaTemporarilyRemovedIncrements;
        public List<int> MagicTemporarilyRemovedIncrements;
        public List<int> HealthTemporarilyRemovedIncrements;

        /// <summary>
        /// Gate health, stamina and magic regeneration in StatisticsManager.Update.
        /// </summary>
        public bool CanHealH = true;
        public bool CanHealS = true;
        public bool CanHealM = true;

        public Statistics()
        {
            InventoryItemIDs = new List<int>();
            ActiveInventoryItemIDs = new List<int>();
            InventoryItemQuantities = new List<int>();
        }
    }
}
