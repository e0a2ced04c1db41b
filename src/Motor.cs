/*
 * Moves a character and feeds its Animator, reading the actor's Stats from StatisticsManager every
 * frame. Update syncs the Animator with Alive, plays a pending stagger once and drains stamina
 * while sprinting, then applies any debug drive flags through Run, Strafe and Rotate. Those
 * methods translate or turn the transform and do nothing while UsingStation is set.
 * StartUsingStation and StopUsingStation set and clear that flag, snap the body and drive the
 * mounting parameters. The equipment methods pass straight through to EquipmentManager.
 */
using UnityEngine;

namespace SiegeSong
{
    public class Motor : MonoBehaviour
    {
        // Movement //

        public float BaseSpeed = 1.0f;
        public float NonAnimatedSpeedMult = 0.1f;
        public bool Animated = true;
        public bool Sprinting = false;
        public bool Moving = false;

        /// <summary>
        /// Animator parameter names; each must match a parameter in the character's controller.
        /// </summary>
        private string AnimationStaggerField = "Stagger";
        private string AnimationVerticalField = "InputVertical";
        private string AnimationHorizontalField = "InputHorizontal";
        private string AnimationMagnitudeField = "InputMagnitude";
        private float sprintMagnitude = 1.5f;

        private string MountingAnimationIdVariableName = "MountType";
        private string MountingStartVariableName = "MountingStart";
        private string MountingEndVariableName = "MountingEnd";
        private string MountingActiveVariableName = "Mounted";

        public Animator Animator;
        public EquipmentManager EquipmentManager;
        public StatisticsManager Actor;

        public bool Swimming;
        public bool UsingStation;
        public Station TargetStation;

        private float currentMoveSpeed;

        // Debug //
        public bool DriveForward;
        public bool DriveBackward;
        public bool DriveLeft;
        public bool DriveRight;
        public bool DriveRotateLeft;
        public bool DriveRotateRight;

        void Start()
        {
        }

        void Update()
        {
            // A dead actor gets no animation, and Animated false makes Run and RotateToDirection
            // skip their parameter writes.
            Animator.enabled = Actor.Stats.Alive;
            Animated = Actor.Stats.Alive;

            if (Actor.Stats.Alive)
            {
                // The flag is consumed here: the trigger fires once and the flag clears, so
                // StatisticsManager.ReceiveStagger must set it again for another stagger.
                if (Actor.Stats.Staggered)
                {
                    Animator.SetTrigger(AnimationStaggerField);
                    Actor.Stats.Staggered = false;
                }

                // Drain per frame is StaminaRecoveryRate + SprintCost, 0.2 + 2 = 2.2 by default,
                // which outweighs StatisticsManager's per-frame regeneration by SprintCost.
                if (Sprinting)
                {
                    Animator.SetFloat(AnimationMagnitudeField, sprintMagnitude);

                    if (Actor.Stats.Stamina <= 0)
                        Sprinting = false;
                    else
                        Actor.ExpendStamina(Actor.Stats.StaminaRecoveryRate + Actor.Stats.SprintCost);
                }
            }
            
            // Run multiplies by BaseSpeed again, so forward moves at BaseSpeed² ÷ 2 per second and
            // backward at BaseSpeed²: 0.5 and 1 units per second at BaseSpeed 1.
            if (DriveForward) Run(BaseSpeed / 2);
            if (DriveBackward) Run(-BaseSpeed);
            if (DriveLeft) Strafe(-BaseSpeed);
            if (DriveRight) Strafe(BaseSpeed);
            if (DriveRotateLeft) Rotate(-BaseSpeed);
            if (DriveRotateRight) Rotate(BaseSpeed);
        }

        public void Stop()
        {
            currentMoveSpeed = 0;
            Animator.SetFloat(AnimationMagnitudeField, 0);
            Moving = false;
        }

        /// <summary>
        /// value is signed and scales the move; it also goes raw to InputVertical, while
        /// InputMagnitude gets BaseSpeed.
        /// </summary>
        public void Run(float value)
        {
            if (!UsingStation)
            {
                Moving = true;
                gameObject.transform.Translate(Vector3.forward * value * BaseSpeed * Time.deltaTime);

                if (Animated)
                {
                    Animator.SetFloat(AnimationVerticalField, value);
                    Animator.SetFloat(AnimationMagnitudeField, BaseSpeed);
                }
            }
        }
        /// <summary>
        /// Sprinting begins only with stamina left; Update ends it once stamina reaches 0.
        /// </summary>
        public void StartSprint()
        {
            if(Actor.Stats.Stamina > 0)
            {
                Sprinting = true;
            }
        }

        public void Strafe(float value)
        {
            if (!UsingStation)
            {
                Moving = true;
                // -Vector3.left is local right, so a positive value strafes right; strafing sets
                // no animator parameters.
                gameObject.transform.Translate(-Vector3.left * value * BaseSpeed * Time.deltaTime);
            }
        }

        public void Jump()
        {
        }

        public void Crouch()
        {
        }

        /// <summary>
        /// Adds value degrees to the current yaw each call, with no frame-time scaling; its sign
        /// picks the turn animation.
        /// </summary>
        public void Rotate(float value)
        {
            // The value goes in as x so its sign reaches the animator; only the y component
            // becomes the new yaw.
            RotateToDirection(new Vector3(value, gameObject.transform.eulerAngles.y + value, gameObject.transform.eulerAngles.z));
        }

        /// <summary>
        /// Only direction.y is applied; the current x and z rotation are kept. A positive
        /// direction.x sends 1 to InputHorizontal, anything else -1.
        /// </summary>
        public void RotateToDirection(Vector3 direction, bool onlyHead = true)
        {
            if (!UsingStation)
            {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x, direction.y, gameObject.transform.eulerAngles.z));

                if (Animated)
                {
                    Animator.SetFloat(AnimationHorizontalField, direction.x > 0 ? 1 : -1);
                    Animator.SetFloat(AnimationMagnitudeField, BaseSpeed);
                }
            }
        }

        public void StartUsingStation(Station target)
        {
            TargetStation = target;
            // From here Run, Strafe and RotateToDirection ignore input until StopUsingStation.
            UsingStation = true;

            gameObject.transform.position = target.MountingAnchor.position;
            gameObject.transform.rotation = target.MountingAnchor.rotation;
            Animator.SetInteger(MountingAnimationIdVariableName, target.MountingAnimationID);
            Animator.SetTrigger(MountingStartVariableName);
            Animator.SetBool(MountingActiveVariableName, true);
            if (target.StartMounting != null)
                target.StartMounting.Invoke();
        }

        /// <summary>
        /// Uses the stored TargetStation, not the argument, for the end event, so StartUsingStation
        /// must have run first; all three rotation angles return to 0.
        /// </summary>
        public void StopUsingStation(Station target)
        {
            UsingStation = false;
            Animator.SetInteger(MountingAnimationIdVariableName, 0);
            Animator.SetTrigger(MountingEndVariableName);
            Animator.SetBool(MountingActiveVariableName, false);
            gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
            if (TargetStation.EndMounting != null)
                TargetStation.EndMounting.Invoke();
            TargetStation = null;
        }

        /// <summary>
        /// Each of these forwards to EquipmentManager with no checks of its own.
        /// </summary>
        public void NextLeftEquip()
        {
            EquipmentManager.NextLeftEquip();
        }
        public void NextLeftTechnique()
        {
            EquipmentManager.NextLeftTechnique();
        }
        public void NextRightEquip()
        {
            EquipmentManager.NextRightEquip();
        }
        public void NextRightTechnique()
        {
            EquipmentManager.NextRightTechnique();
        }
        public void NextAbilityEquip()
        {
            EquipmentManager.NextAbilityEquip();
        }
        public void NextAbilityTechnique()
        {
            EquipmentManager.NextAbilityTechnique();
        }
        public void UseLeft()
        {
            EquipmentManager.UseLeft();
        }
        public void UseAbility()
        {
            EquipmentManager.UseAbility();
        }
        public void UseRight()
        {
            EquipmentManager.UseRight();
        }
    }
}
