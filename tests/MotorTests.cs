/*
 * Drives Motor on the example player and checks the transform and Animator parameters it writes,
 * sprint's stamina cost, stagger and death reaching the animator, a station pinning the actor, and
 * the cycling of equipment and technique lists. Stamina and magic start at 100 here, so a spend
 * shows as 90, 80 or 60.
 */
using SiegeSong;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MotorTests : SceneTest
    {
        private GameObject sword => Scene.Find("Sword");
        private GameObject axe => Scene.Find("Axe");

        [Fact]
        public void MovesAndTurnsTheActorAndWritesTheAnimator()
        {
            // Only the y of 90 sets the yaw; the x of 1 goes to InputHorizontal.
            Motor.RotateToDirection(new Vector3(1, 90, 0));
            Assert.Equal(90, Player.eulerAngles.y, 2);
            Assert.Equal(1, Animator.GetFloat("InputHorizontal"));

            // Facing yaw 90, forward is world +x, so Run(2) moves 2/60 along x; Strafe(1) then
            // moves along the player's right, world -z at this yaw, to (2/60, 0, -1/60).
            Motor.Run(2);
            Near(new Vector3(2f / 60, 0, 0), Player.position);
            Assert.Equal(2, Animator.GetFloat("InputVertical"));
            Assert.Equal(1, Animator.GetFloat("InputMagnitude"));

            Motor.Strafe(1);
            Near(new Vector3(2f / 60, 0, -1f / 60), Player.position);

            Motor.Stop();
            Assert.Equal(0, Animator.GetFloat("InputMagnitude"));
            Assert.False(Motor.Moving);

            // Driving right turns one degree a frame, 90 to 93 over three frames.
            Motor.DriveRotateRight = true;
            Scene.Frames(3);
            Assert.Equal(93, Player.eulerAngles.y, 2);
            Motor.Rotate(-3);
            Assert.Equal(90, Player.eulerAngles.y, 2);
        }

        [Fact]
        public void SprintSpendsStaminaEachFrameAndEndsAtNone()
        {
            Motor.StartSprint();
            // Ten frames cost 20 stamina, two a frame.
            Scene.Frames(10);
            Assert.Equal(80, Stats.Stamina, 2);
            Assert.Equal(1.5f, Animator.GetFloat("InputMagnitude"));

            Stats.Stamina = 0;
            Scene.Frames(1);
            Assert.False(Motor.Sprinting);

            // Zeroing stamina again checks that sprint refuses to start, not only that it stops.
            Stats.Stamina = 0;
            Motor.StartSprint();
            Assert.False(Motor.Sprinting);
        }

        [Fact]
        public void StaggerFiresOnceAndDeathStopsTheAnimator()
        {
            Actor.ReceiveStagger();
            // The animator gets Stagger on the next frame, by which time Staggered is clear again.
            Scene.Frames(1);
            Assert.True(Animator.GetBool("Stagger"));
            Assert.False(Stats.Staggered);

            Actor.Kill();
            Scene.Frames(1);
            Assert.False(Animator.enabled);
            Motor.Run(1);
            Assert.Equal(0, Animator.GetFloat("InputVertical"));
        }

        [Fact]
        public void AStationHoldsTheActorUntilItIsLeft()
        {
            Station bench = Scene.Get<Station>("Bench");
            Motor.StartUsingStation(bench);
            Near(bench.MountingAnchor.position, Player.position);
            Assert.Equal(90, Player.eulerAngles.y, 2);
            Assert.Equal(3, Animator.GetInteger("MountType"));
            Assert.True(Animator.GetBool("Mounted"));
            Assert.Contains("Bench: StartMounting", Output.ToString());

            // While mounted, running and turning are ignored: the player stays on the anchor
            // facing 90.
            Motor.Run(1);
            Motor.RotateToDirection(new Vector3(0, 10, 0));
            Near(bench.MountingAnchor.position, Player.position);
            Assert.Equal(90, Player.eulerAngles.y, 2);

            Motor.StopUsingStation(bench);
            Assert.False(Motor.UsingStation);
            Assert.Equal(0, Animator.GetInteger("MountType"));
            Assert.False(Animator.GetBool("Mounted"));
            Assert.True(Animator.GetBool("MountingEnd"));
            Assert.Contains("Bench: EndMounting", Output.ToString());
        }

        [Fact]
        public void EquipmentSwitchesAndTechniquesCycleAndAreUsed()
        {
            Motor.NextRightTechnique();
            Motor.NextRightEquip();
            Assert.False(sword.activeSelf);
            Assert.True(axe.activeSelf);
            Assert.Equal(2, Animator.GetInteger("RightStance"));
            Assert.Contains("Axe: OnEnable", Output.ToString());

            Motor.NextRightEquip();
            Assert.True(sword.activeSelf);
            Assert.False(axe.activeSelf);
            Assert.Equal(1, Animator.GetInteger("RightStance"));

            // Back on the sword UseRight costs 10, as after a full wrap in EachListWraps, so the
            // earlier NextRightTechnique did not survive the two swaps; the next technique costs
            // 30.
            Motor.UseRight();
            Assert.Equal(90, Stats.Stamina);
            Motor.NextRightTechnique();
            Motor.UseRight();
            Assert.Equal(60, Stats.Stamina);
            // The left technique reserves 15 stamina rather than spending it.
            Motor.UseLeft();
            Assert.Equal(new[] { 15 }, Stats.StaminaTemporarilyRemovedIncrements);
            Motor.UseAbility();
            Assert.Equal(80, Stats.Magic);
        }

        [Fact]
        public void EachListWraps()
        {
            // Two steps wrap the two right techniques back to the 10-stamina one; the left and
            // ability lists wrap onto the same entries.
            Motor.NextRightTechnique();
            Motor.NextRightTechnique();
            Motor.UseRight();
            Assert.Equal(90, Stats.Stamina);

            Motor.NextLeftEquip();
            Motor.NextLeftTechnique();
            Motor.UseLeft();
            Assert.True(Scene.Find("Shield").activeSelf);
            Assert.Equal(new[] { 15 }, Stats.StaminaTemporarilyRemovedIncrements);

            Motor.NextAbilityEquip();
            Motor.NextAbilityTechnique();
            Motor.UseAbility();
            Assert.Equal(80, Stats.Magic);

            Motor.NextRightEquip();
            Motor.UseRight();
            Assert.Equal(90, Stats.Stamina);
        }
    }
}
