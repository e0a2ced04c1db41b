/*
 * Tests StatisticsManager through its Stats: damage per protection level, stagger escalation,
 * spending and reserving stamina and magic, the HUD and stat bars, and per-frame regeneration and
 * transform mirroring. Every hit goes through one helper, so assertions read as the health one hit
 * took.
 */
using SiegeSong;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Tests
{
    public class StatisticsTests : SceneTest
    {
        private GameObject statBars => Scene.Find("StatBars");
        private HUDManager hud => Actor.HUDManager;

        private float hit(ProtectionLevel protection, UnityEvent weaponHitEvent = null)
        {
            // Health is read around a hit with fixed arguments 10 and 5, so the return is that
            // hit's damage alone.
            float health = Stats.Health;
            Actor.ReceiveHit(10, 5, 0, protection, default, default, weaponHitEvent, null);
            return health - Stats.Health;
        }

        [Fact]
        public void HitsDamageKillAndStagger()
        {
            Assert.Equal(10, hit(ProtectionLevel.Unprotected));

            // At no stamina a partial hit staggers; two more staggers go off balance and then
            // fall.
            Stats.Stamina = 0;
            hit(ProtectionLevel.Partial);
            Assert.True(Stats.Staggered);

            Actor.ReceiveStagger();
            Actor.ReceiveStagger();
            Assert.True(Stats.OffBalance);
            Assert.True(Stats.Fallen);

            // Off balance the unprotected hit deals 100 and kills, and the loot object is enabled.
            hit(ProtectionLevel.Unprotected);
            Assert.False(Stats.Alive);
            Assert.Equal("Human Being", Actor.LootWorldObject.Name);
            Assert.True(Actor.LootWorldObject.enabled);
        }

        [Fact]
        public void DamageFollowsTheProtectionLevelAndOffBalanceIsCriticalOnlyUnprotected()
        {
            Stats.Health = 1000;
            UnityEvent weaponHit = new UnityEvent();
            int weaponHits = 0;
            weaponHit.AddListener(() => weaponHits++);

            // Unprotected costs 10, partial 5 and full 8, and the weapon event fires only on the
            // unprotected hit.
            Assert.Equal(10, hit(ProtectionLevel.Unprotected, weaponHit));
            Assert.Equal(5, hit(ProtectionLevel.Partial, weaponHit));
            Assert.Equal(8, hit(ProtectionLevel.Full, weaponHit));
            Assert.Equal(1, weaponHits);

            Stats.OffBalance = true;
            // Off balance only the unprotected damage changes.
            Assert.Equal(100, hit(ProtectionLevel.Unprotected));
            Assert.Equal(5, hit(ProtectionLevel.Partial));
            Assert.Equal(8, hit(ProtectionLevel.Full));
        }

        [Fact]
        public void FullProtectionNeverKills()
        {
            // Full protection leaves at least 1 health: 8 and 3 both end at 1, while 0.5, already
            // below 1, is untouched.
            Stats.Health = 8;
            hit(ProtectionLevel.Full);
            Assert.Equal(1, Stats.Health);

            Stats.Health = 3;
            hit(ProtectionLevel.Full);
            Assert.Equal(1, Stats.Health);
            Assert.True(Stats.Alive);

            Stats.Health = 0.5f;
            hit(ProtectionLevel.Full);
            Assert.Equal(0.5f, Stats.Health);
        }

        [Fact]
        public void AHitAtNoStaminaStaggersButNeverUnbalances()
        {
            // Even when already staggered, a hit at no stamina never sets OffBalance.
            Stats.Stamina = 0;
            Stats.Staggered = true;
            hit(ProtectionLevel.Partial);
            hit(ProtectionLevel.Partial);
            Assert.True(Stats.Staggered);
            Assert.False(Stats.OffBalance);
        }

        [Fact]
        public void StaggerEscalatesOnlyWhenItMayUnbalance()
        {
            // Passing false never escalates; a plain call escalates one level each time, off
            // balance and then fallen.
            for (int i = 0; i < 3; i++)
                Actor.ReceiveStagger(false);
            Assert.True(Stats.Staggered);
            Assert.False(Stats.OffBalance);

            Actor.ReceiveStagger();
            Assert.True(Stats.OffBalance);
            Assert.False(Stats.Fallen);
            Actor.ReceiveStagger(false);
            Assert.False(Stats.Fallen);
            Actor.ReceiveStagger();
            Assert.True(Stats.Fallen);
        }

        [Fact]
        public void SpendingTakesOrReservesAndRefreshesTheHud()
        {
            // A plain spend lowers the stat and the HUD value and shows the stat bars.
            Actor.ExpendStamina(30);
            Assert.Equal(70, Stats.Stamina);
            Assert.Equal(70, hud.StaminaDisplayValue);
            Assert.True(statBars.activeSelf);

            Actor.ExpendMagic(30);
            Assert.Equal(70, Stats.Magic);
            Assert.Equal(70, hud.MagicDisplayValue);

            // Passing true reserves: the stat stays at 70 and the amount is recorded as an
            // increment.
            Actor.ExpendStamina(10, true);
            Actor.ExpendMagic(5, true);
            Assert.Equal(70, Stats.Stamina);
            Assert.Equal(new[] { 10 }, Stats.StaminaTemporarilyRemovedIncrements);
            Assert.Equal(new[] { 5 }, Stats.MagicTemporarilyRemovedIncrements);

            Stats.HealthTemporarilyRemovedIncrements.Add(4);
            Actor.ClearStaminaIncrements();
            Actor.ClearMagicIncrements();
            Actor.ClearHealthIncrements();
            Assert.Empty(Stats.StaminaTemporarilyRemovedIncrements);
            Assert.Empty(Stats.MagicTemporarilyRemovedIncrements);
            Assert.Empty(Stats.HealthTemporarilyRemovedIncrements);
        }

        [Fact]
        public void SpendingRefusesAllThatIsLeftAndRefundsOneEntryAtATime()
        {
            Stats.Stamina = 30;
            Stats.Magic = 30;
            // Spending exactly all that is left is refused.
            Actor.ExpendStamina(30);
            Actor.ExpendMagic(30);
            Assert.Equal(30, Stats.Stamina);
            Assert.Equal(30, Stats.Magic);

            Actor.ExpendStamina(10, true);
            Actor.ExpendStamina(10, true);
            // Negative amounts refund: the -10 removes one 10 and the -7 changes nothing, leaving
            // one 10.
            Actor.ExpendStamina(-10, true);
            Actor.ExpendStamina(-7, true);
            Actor.ExpendMagic(10, true);
            Actor.ExpendMagic(10, true);
            Actor.ExpendMagic(-10, true);
            Assert.Equal(new[] { 10 }, Stats.StaminaTemporarilyRemovedIncrements);
            Assert.Equal(new[] { 10 }, Stats.MagicTemporarilyRemovedIncrements);
        }

        [Fact]
        public void TheStatBarsHideAfterTheirSeconds()
        {
            Stats.CanHealH = false;
            Actor.ExpendStamina(10, true);
            // With CanHealH false, the bars hide between 110 and 130 frames after the spend.
            Scene.Frames(110);
            Assert.True(statBars.activeSelf);
            Scene.Frames(20);
            Assert.False(statBars.activeSelf);
        }

        [Fact]
        public void StartBuildsTheMapsAndUpdateRegeneratesAndMirrorsTheTransform()
        {
            Assert.Equal(4, Stats.SkillValueCategories.Count);
            Assert.All(Stats.SkillValueCategories.Values, category => Assert.Equal(9, category.Count));
            Assert.Equal(5, Stats.SkillValueCategories[3][8]);
            Assert.Equal(10, Stats.Attributes[8]);
            Assert.NotNull(Stats.QuestStates);
            Assert.NotNull(Stats.Blendshapes);

            // One frame adds 0.2 to health and stamina, 99.9 to 100.1 and 50 to 50.2, and none to
            // magic with CanHealM false; health above 100 falls back to 100 a frame later.
            Stats.Health = 99.9f;
            Stats.Stamina = 50;
            Stats.Magic = 50;
            Stats.CanHealM = false;
            Player.position = new Vector3(3, 0, 4);
            Player.eulerAngles = new Vector3(0, 45, 0);
            Scene.Frames(1);
            Assert.Equal(100.1f, Stats.Health, 3);
            Assert.Equal(50.2f, Stats.Stamina, 3);
            Assert.Equal(50, Stats.Magic);
            // Location and yaw are copied from the player's transform.
            Assert.Equal(3, Stats.LocationX);
            Assert.Equal(4, Stats.LocationZ);
            Assert.Equal(45, Stats.RotationY, 2);

            Scene.Frames(1);
            Assert.Equal(100, Stats.Health);
        }
    }
}
