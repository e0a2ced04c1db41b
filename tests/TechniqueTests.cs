/*
 * Uses the Sword, Spell and Shield techniques to check that Use starts the animation and pays at
 * once, turns the hit box on after a delay, and refuses costs that take all that is left.
 */
using SiegeSong;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TechniqueTests : SceneTest
    {
        private Technique slash => Scene.Get<Technique>("Sword");

        [Fact]
        public void UsePlaysTheAnimationSpendsAndAfterTheDelayHits()
        {
            slash.Use();
            Assert.True(Animator.GetBool("UseRightEquipment"));
            Assert.Equal(90, Stats.Stamina);

            // The hit box is off at 10 frames and on by 20, so the delay ends in between; then the
            // first use sound plays.
            Scene.Frames(10);
            Assert.False(slash.HitBoxes[0].Active);
            Scene.Frames(10);
            Assert.True(slash.HitBoxes[0].Active);
            AudioSource audioSource = Scene.Get<AudioSource>("Player");
            Assert.Same(slash.UseSounds[0], audioSource.clip);
            Assert.True(audioSource.isPlaying);
            Assert.Contains("Sword: OnUse", Output.ToString());
        }

        [Fact]
        public void AnyAffordableCostOrNoCostAllowsUse()
        {
            // Exactly 10 stamina cannot pay the slash's 10.
            Stats.Stamina = 10;
            slash.Use();
            Assert.False(Animator.GetBool("UseRightEquipment"));

            Stats.Magic = 20;
            Scene.Get<Technique>("Spell").Use();
            Assert.False(Animator.GetBool("UseAbilityEquipment"));

            // With a magic cost added the use goes ahead and only the magic is paid.
            slash.MagicCost = 10;
            slash.Use();
            Assert.True(Animator.GetBool("UseRightEquipment"));
            Assert.Equal(10, Stats.Stamina);
            Assert.Equal(10, Stats.Magic);

            Technique block = Scene.Get<Technique>("Shield");
            block.StaminaCost = 0;
            Stats.Stamina = 0;
            block.Use();
            Assert.True(Animator.GetBool("UseLeftEquipment"));
        }

        [Fact]
        public void UseDuringTheDelayDoesNotRestartIt()
        {
            // The second Use does not restart the wait, so the hit box is on at frame 20.
            slash.Use();
            Scene.Frames(10);
            slash.Use();
            Scene.Frames(10);
            Assert.True(slash.HitBoxes[0].Active);
        }
    }
}
