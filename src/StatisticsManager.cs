/*
 * Keeps one actor's Statistics up to date and turns incoming hits into damage. Start fills the
 * stat maps with defaults; Update regenerates health, stamina and magic by a fixed amount per
 * frame and copies the transform into Stats. ReceiveHit computes damage from the protection level
 * and may stagger or kill the actor. Changes to the vitals are pushed to the HUD through
 * updateStatusUI. Motor and Technique call ExpendStamina and ExpendMagic to spend resources or
 * record temporary increments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong
{
    public class StatisticsManager : MonoBehaviour
    {
        public Statistics Stats;

        public InventoryManager InventoryManager;
        public WorldObject LootWorldObject;
        public AudioSource AudioSource;
        public ThreatAwareness Awareness;
        public FactionManager FactionManager;
        public HUDManager HUDManager;

        /// <summary>
        /// Damage tuning for ReceiveHit; the critical multiplier applies only to unprotected hits
        /// on an off-balance actor.
        /// </summary>
        private float criticalBlowMultiplier = 10.0f;
        private float momentumToDamageMultiplier = 0.2f;
        private float partialProtectionMultiplier = 0.5f;
        private float fullProtectionMultiplier = 0.75f;

        /// <summary>
        /// Values InitializeStats writes into every skill and attribute.
        /// </summary>
        private int defaultSkillValue = 5;
        private int defaultAttributeValue = 10;

        public void ReceiveCriticalBlow(float damage, float momentum, AparrelSlot slot, DamageType damageType)
        {
        }

        /// <summary>
        /// The first call sets Staggered, a call while still Staggered sets OffBalance, and a call
        /// while OffBalance sets Fallen; with canHitUnbalance false only Staggered is set. Motor
        /// clears Staggered after playing it, and nothing here clears the other two.
        /// </summary>
        public void ReceiveStagger(bool canHitUnbalance = true)
        {
            if (Stats.OffBalance && canHitUnbalance)
                Stats.Fallen = true;

            if(Stats.Staggered)
            {
                if (canHitUnbalance)
                    Stats.OffBalance = true;
            }
            else
                Stats.Staggered = true;
        }

        public void ReceiveHit(int baseDamage, float momentum, int skillValue, ProtectionLevel protection, DamageType damageType, AparrelSlot slot, UnityEvent weaponHitEvent, UnityEvent gripHitEvent)
        {
            // A protection value outside the three cases leaves damage at 0.
            float damage = 0;

            // Calculate Damage //
            switch(protection)
            {
                case ProtectionLevel.Unprotected:

                    // Unprotected multiplies base damage by momentum × 0.2: base 20 and momentum 5
                    // give 20, or 200 when off balance; the int cast drops fractions.
                    damage = (int)((baseDamage * (momentum * momentumToDamageMultiplier)) * (Stats.OffBalance ? criticalBlowMultiplier : 1));
                    if (Stats.OffBalance)
                        ReceiveCriticalBlow(damage, momentum, slot, damageType);

                    if(weaponHitEvent != null)
                        weaponHitEvent.Invoke();

                    break;
                case ProtectionLevel.Partial:

                    // The protected levels add momentum instead: base 20 and momentum 5 give
                    // (int)(0.5 × 21) = 10 here and (int)(0.75 × 21) = 15 under full protection.
                    damage = (int)(partialProtectionMultiplier * (baseDamage + (momentum * momentumToDamageMultiplier)));

                    break;
                case ProtectionLevel.Full:

                    // With 12 health left, that 15 is cut to 11 below, leaving 1.
                    damage = (int)(fullProtectionMultiplier * (baseDamage + (momentum * momentumToDamageMultiplier)));

                    // Full protection can never kill; it leaves at least 1 health, and below that
                    // it deals none.
                    if (damage >= Stats.Health)
                        damage = Stats.Health > 1 ? Stats.Health - 1 : 0;

                    break;
            }

            // Update Stats //
            Stats.Health -= damage;

            // Update Behaviour //
            if(Stats.Health <= 0)
                Kill();
            // Stamina at or below 0 staggers the actor on any hit but never unbalances it.
            if (Stats.Stamina <= 0)
                ReceiveStagger(false);

            updateStatusUI();
        }

        /// <summary>
        /// Without a HUDManager nothing is shown; with one, the three values are copied and the
        /// stat bar area is shown with argument 2.
        /// </summary>
        private void updateStatusUI()
        {
            if (HUDManager != null)
            {
                HUDManager.HealthDisplayValue = Stats.Health;
                HUDManager.StaminaDisplayValue = Stats.Stamina;
                HUDManager.MagicDisplayValue = Stats.Magic;
                HUDManager.DisplayUIGroup(HUDGroup.StatBarArea, 2);
            }
        }

        /// <summary>
        /// Without increment, amount is subtracted only when Stamina is strictly greater, so 2.2
        /// against 2 leaves Stamina at 2. With increment, a positive amount is truncated and
        /// recorded, 2.7 as 2, and a negative one removes one matching record; that path leaves
        /// Stamina unchanged.
        /// </summary>
        public void ExpendStamina(float amount, bool increment = false)
        {
            if (!increment)
            {
                if (Stats.Stamina > amount)
                {
                    Stats.Stamina -= amount;
                }
            }
            else
            {
                if (amount < 0)
                {
                    if (Stats.StaminaTemporarilyRemovedIncrements.Contains((int)-amount))
                        Stats.StaminaTemporarilyRemovedIncrements.Remove((int)-amount);
                }
                else
                {
                    Stats.StaminaTemporarilyRemovedIncrements.Add((int)amount);
                }
            }

            updateStatusUI();
        }

        /// <summary>
        /// Empties the recorded increments without changing Stamina.
        /// </summary>
        public void ClearStaminaIncrements()
        {
            updateStatusUI();
            Stats.StaminaTemporarilyRemovedIncrements.Clear();
        }

        public void ClearMagicIncrements()
        {
            updateStatusUI();
            Stats.MagicTemporarilyRemovedIncrements.Clear();
        }
        public void ClearHealthIncrements()
        {
            updateStatusUI();
            Stats.HealthTemporarilyRemovedIncrements.Clear();
        }

        /// <summary>
        /// Same rules as ExpendStamina.
        /// </summary>
        public void ExpendMagic(int amount, bool increment = false)
        {
            if (!increment)
            {
                if (Stats.Magic > amount)
                {
                    Stats.Magic -= amount;
                }
            }
            else
            {
                if (amount < 0)
                {
                    if (Stats.MagicTemporarilyRemovedIncrements.Contains(-amount))
                        Stats.MagicTemporarilyRemovedIncrements.Remove(-amount);
                }
                else
                {
                    Stats.MagicTemporarilyRemovedIncrements.Add(amount);
                }
            }

            updateStatusUI();
        }

        /// <summary>
        /// Marks the actor dead, which Motor turns into a disabled Animator, and enables the loot
        /// object labelled with the full name; Health stays as it is.
        /// </summary>
        public void Kill()
        {
            Stats.Alive = false;
            LootWorldObject.Name = Stats.FirstName + " " + Stats.LastName;
            LootWorldObject.enabled = true;
        }

        /// <summary>
        /// Creates any missing maps, then gives each skill category 0 to 3 a fresh map of skills 0
        /// to 8 at 5 and sets attributes 0 to 8 to 10: 36 skill values and 9 attributes. Values
        /// already under those keys are replaced, not kept.
        /// </summary>
        public void InitializeStats()
        {
            // Check Stat Maps Exist //
            if (Stats == null) Stats = new Statistics();
            if (Stats.SkillValueCategories == null) Stats.SkillValueCategories = new Dictionary<int, Dictionary<int, int>>();
            if (Stats.Attributes == null) Stats.Attributes = new Dictionary<int, int>();
            if (Stats.RespectForActor == null) Stats.RespectForActor = new Dictionary<int, int>();
            if (Stats.AdmirationForActor == null) Stats.AdmirationForActor = new Dictionary<int, int>();
            if (Stats.SuspicionOfActor == null) Stats.SuspicionOfActor = new Dictionary<int, int>();
            if (Stats.FactionRank == null) Stats.FactionRank = new Dictionary<int, int>();
            if (Stats.RegionalBounty == null) Stats.RegionalBounty = new Dictionary<int, int>();
            if (Stats.RegionalFame == null) Stats.RegionalFame = new Dictionary<int, int>();
            if (Stats.QuestStates == null) Stats.QuestStates = new Dictionary<int, int>();
            if (Stats.Blendshapes == null) Stats.Blendshapes = new Dictionary<string, float>();

            // Pass 4 fills the attributes instead of a skill category.
            for (int f = 0; f < 5; f++)
            {
                if (f != 4)
                {
                    Dictionary<int, int> categoryMap = new Dictionary<int, int>();
                    for (int i = 0; i < 9; i++)
                    {
                        if (!categoryMap.ContainsKey(i))
                            categoryMap.Add(i, defaultSkillValue);
                        else
                            categoryMap[i] = defaultSkillValue;
                    }

                    if (!Stats.SkillValueCategories.ContainsKey(f))
                        Stats.SkillValueCategories.Add(f, categoryMap);
                    else
                        Stats.SkillValueCategories[f] = categoryMap;
                }
                else
                {
                    for (int i = 0; i < 9; i++)
                    {
                        if (!Stats.Attributes.ContainsKey(i))
                            Stats.Attributes.Add(i, defaultAttributeValue);
                        else
                            Stats.Attributes[i] = defaultAttributeValue;
                    }
                }
            }
        }

        void Start()
        {
            InitializeStats();
        }

        void Update()
        {
            // Health regenerates whenever allowed, even at full, so the UI updates every frame;
            // from 99.9 one frame gives 100.1 and the next sets it back to 100. At 0.2 per frame
            // and 60 frames per second that is 12 a second.
            if(Stats.CanHealH)
            {
                if (Stats.Health < Stats.MaxHealth)
                    Stats.Health += Stats.HealthRecoveryRate;
                else
                    Stats.Health = Stats.MaxHealth;

                updateStatusUI();
            }
            // Stamina and magic skip the update while exactly at their maximum.
            if(Stats.CanHealS && Stats.Stamina != Stats.MaxStamina)
            {
                if (Stats.Stamina < Stats.MaxStamina)
                    Stats.Stamina += Stats.StaminaRecoveryRate;
                else
                    Stats.Stamina = Stats.MaxStamina;

                updateStatusUI();
            }
            if(Stats.CanHealM && Stats.Magic != Stats.MaxMagic)
            {
                if (Stats.Magic < Stats.MaxMagic)
                    Stats.Magic += Stats.MagicRecoveryRate;
                else
                    Stats.Magic = Stats.MaxMagic;

                updateStatusUI();
            }

            // Keeps the serializable Stats in step with the current position and rotation.
            Stats.LocationX = gameObject.transform.position.x;
            Stats.LocationY = gameObject.transform.position.y;
            Stats.LocationZ = gameObject.transform.position.z;
            Stats.RotationX = gameObject.transform.eulerAngles.x;
            Stats.RotationY = gameObject.transform.eulerAngles.y;
            Stats.RotationZ = gameObject.transform.eulerAngles.z;
        }
    }

}
