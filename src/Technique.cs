/*
 * A usable action belonging to a weapon. Use checks its costs against the actor held by Weapon,
 * fires the animator trigger for its slot, spends stamina and magic and starts a delay. Update
 * waits out UseEffectDelay, then plays a random sound from UseSounds, raises OnUse and switches on
 * every hit box. Nothing here switches the hit boxes off again.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace SiegeSong
{
    public class Technique : MonoBehaviour
    {
        public int ID;
        public Weapon Weapon;
        public string FriendlyName;
        public EquipableArea EquipSlots;

        public HitBox[] HitBoxes;
        public Animator CharacterAnimator;

        public UnityEvent OnUse;
        public float UseEffectDelay = 0.3f;

        public int StaminaCost;
        public int MagicCost;
        /// <summary>
        /// Passed to ExpendStamina and ExpendMagic, so the costs are recorded as temporary
        /// increments instead of subtracted.
        /// </summary>
        public bool Increment;

        public AudioClip[] UseSounds;

        private bool delayTimerActive = false;
        private float useEffectDelayTimer = 0;

        private string useLeftAnimatorField = "UseLeftEquipment";
        private string useAbilityAnimatorField = "UseAbilityEquipment";
        private string useRightAnimatorField = "UseRightEquipment";

        void Start()
        {
        }

        void Update()
        {
            // Fires on the first frame the timer passes the delay: 0.3 s at 0.016 s per frame
            // takes 19 frames.
            if (delayTimerActive)
            {
                useEffectDelayTimer += Time.deltaTime;
                if (useEffectDelayTimer > UseEffectDelay)
                {
                    // Random.Range with int arguments excludes the maximum, so the index is 0 to
                    // Length − 1; with no sounds it is 0 and the check below skips playback.
                    int selection = UnityEngine.Random.Range(0, UseSounds.Length);
                    if (selection >= 0 && selection < UseSounds.Length)
                    {
                        Weapon.Actor.AudioSource.clip = UseSounds[selection];
                        Weapon.Actor.AudioSource.Play();
                    }

                    if(OnUse != null)
                        OnUse.Invoke();
                    useEffectDelayTimer = 0;
                    delayTimerActive = false;

                    foreach (HitBox hitBox in HitBoxes)
                        hitBox.Active = true;
                }
            }
        }

        public void Use()
        {
            // Either affordable cost lets the use through, with strict greater-than: with
            // StaminaCost 10, MagicCost 20, 50 stamina and 5 magic it passes, and ExpendMagic then
            // takes nothing because magic is not above 20. A technique with no costs is always
            // usable.
            if ((StaminaCost != 0 && Weapon.Actor.Stats.Stamina > StaminaCost) 
                ||
                (MagicCost != 0 && Weapon.Actor.Stats.Magic > MagicCost)
                ||
                (MagicCost == 0 && StaminaCost == 0))
            {
                // Any other slot value fires no trigger but still spends costs and starts the
                // delay.
                switch (EquipSlots)
                {
                    case EquipableArea.Left:
                        CharacterAnimator.SetTrigger(useLeftAnimatorField);
                        break;
                    case EquipableArea.Ability:
                        CharacterAnimator.SetTrigger(useAbilityAnimatorField);
                        break;
                    case EquipableArea.Right:
                        CharacterAnimator.SetTrigger(useRightAnimatorField);
                        break;
                }

                Weapon.Actor.ExpendStamina(StaminaCost, Increment);
                Weapon.Actor.ExpendMagic(MagicCost, Increment);

                // Using again before the effect fires does not restart the timer.
                delayTimerActive = true;
            }
        }
    }
}
