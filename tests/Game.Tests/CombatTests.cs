/*
 * Plays scripted frames against the game and checks combat and health through their visible
 * effects: the energy cost of throwing and melee, enemy chase, stun and despawn, hazard damage
 * with knockback and flashing invincibility, death by falling or by a lethal hit, healing, the
 * beer and the bars. Each test starts its scene through the Play base, feeds Run steps such as
 * send, press, touch, leave, hit and wait, and reads objects back by name. Values come straight
 * from Health, which tests also call directly to set up edge cases such as too little energy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : Play
{
    [Fact]
    public void AimSwapsCamerasShowsTheReticleLaterAndFireThrowsAProjectileThatAnEnemyHitRemoves()
    {
        EnterLevel();
        Run("send Player OnAim");
        Assert.NotNull(Find("AimCamera"));
        Assert.Null(Find("MainCamera"));
        Assert.Null(Find("Reticle"));
        Run("wait 0.3");
        Assert.NotNull(Find("Reticle"));
        Run("send Player OnFire");
        // A throw costs 10 energy, so 100 becomes 90 as soon as fire is sent, well before the
        // projectile exists.
        Assert.Equal(90, Health.currentEnergy);
        // The projectile appears between 0.4 s and 0.52 s after fire with no velocity, and by 0.62
        // s it moves at 150 along z.
        Run("wait 0.4");
        Assert.Null(Find("Projectile(Clone)"));
        Run("wait 0.12");
        var projectile = Get<Rigidbody>("Projectile(Clone)");
        Assert.Equal(Vector3.zero, projectile.velocity);
        Run("wait 0.1");
        Assert.Equal(150, projectile.velocity.z, 2);
        Run("hit Projectile(Clone) Enemy", "wait 0.1");
        Assert.Null(Find("Projectile(Clone)"));
    }

    [Fact]
    public void NoThrowWithoutAimOrTenEnergyAndAProjectileHittingAnythingElseFreezesForItsLastSeconds()
    {
        EnterLevel();
        // Fire without aiming first spends nothing and throws nothing, even after 0.7 s, which is
        // past the 0.52 s by which an aimed throw appears.
        Run("send Player OnFire", "wait 0.7");
        Assert.Equal(100, Health.currentEnergy);
        Assert.Null(Find("Projectile(Clone)"));
        // An aimed throw that hits the ground stays in place, frozen as kinematic 1.3 s after the
        // hit, and is gone 0.2 s later.
        Run("send Player OnAim", "send Player OnFire", "wait 0.7", "hit Projectile(Clone) Ground", "wait 1.3");
        Assert.True(Get<Rigidbody>("Projectile(Clone)").isKinematic);
        Run("wait 0.2");
        Assert.Null(Find("Projectile(Clone)"));
        // After that throw energy is 90, and taking 81 leaves 9. That is one short of a throw's
        // 10, so this fire is refused.
        Health.ReduceEnergy(81);
        Run("send Player OnFire", "wait 0.7");
        Assert.Equal(9, Health.currentEnergy);
        Assert.Null(Find("Projectile(Clone)"));
    }

    [Fact]
    public void XSpendsFiveEnergyShowsTheBookForASecondAndTheBookStunsTheEnemy()
    {
        EnterLevel();
        // Melee costs 5 energy, 100 to 95, and sets the model's isHitting flag.
        Run("press X", "wait 0.1");
        Assert.Equal(95, Health.currentEnergy);
        Assert.True(Get<Animator>("Model").GetBool("isHitting"));
        Run("touch MeleeBook Enemy");
        // Right after the book touches the enemy, its stun timer reads just under 10 s.
        Assert.InRange(Get<FollowsPlayer>("Enemy").stunnedTime, 9.9f, 10f);
        Run("wait 1");
        Assert.Null(Find("MeleeBook"));
    }

    [Fact]
    public void NoMeleeWhileADialogueLocksInputOrWithoutEnergy()
    {
        // The click hits the centre of the stub's 800×600 screen. With the girl chosen, a dialogue
        // is running and X spends nothing.
        Run("click 400 300", "send SelectCharacter selectGirl", "wait 1.6", "press X", "wait 0.1");
        Assert.Equal(100, Health.currentEnergy);
        Assert.Null(Find("MeleeBook"));
        EndDialogue();
        // 100 less 96 leaves 4, under melee's cost of 5, so X is refused.
        Health.ReduceEnergy(96);
        Run("press X", "wait 0.1");
        Assert.Equal(4, Health.currentEnergy);
        Assert.Null(Find("MeleeBook"));
    }

    [Fact]
    public void TheEnemyChasesInRangeHurtsWithKnockbackOnTouchAndDespawnsAfterThreeHurts()
    {
        EnterLevel();
        var enemy = Find("Enemy").transform;
        Run("wait 0.5");
        // Out of range, the enemy stays at its start, z = 12.
        Assert.Equal(12, enemy.position.z);
        Run("send Player OnMove 0 1", "wait 0.5", "send Player OnMove 0 0", "wait 0.3");
        Assert.True(enemy.position.z < 11);
        // Once the player has walked toward it, the enemy closes in and faces back along -z, which
        // is yaw 180.
        Assert.Equal(180, enemy.eulerAngles.y, 1);
        // Touching the enemy takes 20 health and knocks the player upward.
        Run("touch Enemy");
        Assert.Equal(80, Health.currentHealth);
        Assert.True(PlayerAt.y > 0);
        // After the third hurt, the enemy is removed between 0.9 s and 1.1 s later.
        Run("send Enemy hurtEnemy", "send Enemy hurtEnemy", "send Enemy hurtEnemy", "wait 0.9");
        Assert.NotNull(Find("Enemy"));
        Run("wait 0.2");
        Assert.Null(Find("Enemy"));
    }

    [Fact]
    public void AStunnedEnemyReadsItsBookAndDoesNotHurtAndOutOfRangeItWalksHome()
    {
        EnterLevel();
        Run("send Player OnMove 0 1", "wait 0.6", "send Player OnMove 0 0", "wait 1", "send Enemy stunEnemy", "touch Enemy");
        Assert.Equal(100, Health.currentHealth);
        Assert.NotNull(Find("prof_book"));
        Assert.True(Get<Animator>("Enemy").GetBool("isReading"));
        var stopped = Find("Enemy").transform.position;
        // 1.5 s plus 8.6 s makes 10.1 s, just past the 10 s stun. The book is gone, speed is back
        // to 3, and the enemy, now out of range, has moved to larger z.
        Run("leave Enemy", "send Player OnMove 0 -1", "wait 1.5", "send Player OnMove 0 0", "wait 8.6");
        Assert.Null(Find("prof_book"));
        Assert.Equal(3, Get<FollowsPlayer>("Enemy").moveSpeed);
        Assert.True(Find("Enemy").transform.position.z > stopped.z);
    }

    [Fact]
    public void AHazardHurtsUpdatesTheBarKnocksBackAndFlashingInvincibilityIgnoresHits()
    {
        EnterLevel();
        Run("touch Spikes");
        Assert.Equal(80, Health.currentHealth);
        Assert.Equal(80, Get<Slider>("HealthBar").value);
        Assert.True(PlayerAt.x < 0 && PlayerAt.y > 0);
        var seen = new HashSet<bool>();
        // Over ten single frames the model's renderer is seen both on and off, so it flashes.
        for (int i = 0; i < 10; i++) { Run(""); seen.Add(Get<MeshRenderer>("Model").enabled); }
        Assert.Equal(2, seen.Count);
        Run("leave Spikes", "touch Spikes");
        Assert.Equal(80, Health.currentHealth);
        // Two seconds later the flashing is over, and the next touch hurts again, 80 to 60.
        Run("leave Spikes", "wait 2");
        Assert.True(Get<MeshRenderer>("Model").enabled);
        Run("touch Spikes");
        Assert.Equal(60, Health.currentHealth);
    }

    [Fact]
    public void FallingBelowMinusThirtyHidesThePlayerFadesOutAndInAndRespawnsWithFullHealth()
    {
        EnterLevel();
        // The spike hit leaves health at 80 so that the respawn visibly restores it. Once
        // invincibility ends, the player walks forward for 2.2 s and falls.
        Run("touch Spikes", "leave Spikes", "wait 2", "send Player OnMove 0 1", "wait 2.2", "send Player OnMove 0 0", "wait 1");
        Assert.Null(Find("Player"));
        Assert.NotNull(Find("DeathEffect(Clone)"));
        var black = Get<Image>("BlackScreen");
        // The screen is fully black 1.5 s in. The player is back at the origin with full health
        // 0.6 s later, and the screen is clear after another 0.6 s.
        Run("wait 1.5");
        Assert.Equal(1, black.color.a);
        Run("wait 0.6");
        Assert.Equal(Vector3.zero, PlayerAt);
        Assert.Equal(100, Health.currentHealth);
        Assert.Equal(100, Get<Slider>("HealthBar").value);
        Run("wait 0.6");
        Assert.Equal(0, black.color.a);
    }

    [Fact]
    public void ALethalHitRespawnsAtTheSpawnPointSetLast()
    {
        EnterLevel();
        Health.SetSpawnPoint(new Vector3(3, 0, 4));
        Run("send HealthManager killPlayer", "wait 2.1");
        Assert.Equal(new Vector3(3, 0, 4), PlayerAt);
    }

    [Fact]
    public void AHealItemHealsByItsValueThenGoesAndLeavesItsEffect()
    {
        EnterLevel();
        // Two spike hits 2 s apart bring health to 60. The item lifts it to 90, so it heals 30.
        Run("touch Spikes", "leave Spikes", "wait 2", "touch Spikes", "leave Spikes", "touch HealItem");
        Assert.Equal(90, Health.currentHealth);
        Assert.Equal(90, Get<Slider>("HealthBar").value);
        Assert.Null(Find("HealItem"));
        Assert.NotNull(Find("PickupEffect(Clone)"));
    }

    [Fact]
    public void HealingStopsAtMaximumHealth()
    {
        EnterLevel();
        // 80 plus the item's 30 would be 110, but health stops at 100.
        Run("touch Spikes", "touch HealItem");
        Assert.Equal(100, Health.currentHealth);
    }

    [Fact]
    public void BBesideTheBeerAddsFifteenEnergyUpToTheMaximum()
    {
        EnterParty();
        Health.ReduceEnergy(20);
        // At 80 energy, B does nothing away from the beer. Beside it, each press adds 15: 80 to
        // 95, then 95 to 100 instead of 110.
        Run("press B");
        Assert.Equal(80, Health.currentEnergy);
        Run("touch Beer", "press B");
        Assert.Equal(95, Health.currentEnergy);
        Assert.Equal(95, Get<Slider>("EnergyBar").value);
        Run("press B");
        Assert.Equal(100, Health.currentEnergy);
    }

    [Fact]
    public void BarsStartFromGameDataFollowChangesInTheGradientsColourAndTDrainsTheTestBars()
    {
        EnterLevel();
        Assert.Equal(Color.green, Get<Image>("HealthBarFill").color);
        Run("touch Spikes");
        // At 80 of 100 the fill's 0.2 red and 0.8 green equal Color.Lerp(red, green, 0.8).
        Assert.Equal(0.2f, Get<Image>("HealthBarFill").color.r, 3);
        Assert.Equal(0.8f, Get<Image>("HealthBarFill").color.g, 3);
        Run("press T");
        Assert.Equal(80, Get<Slider>("TestHealthBar").value);
        Assert.Equal(85, Get<Slider>("TestEnergyBar").value);
        Assert.Equal(100, Get<Slider>("EnergyBar").value);
        // After the door, the new scene's health bar shows the 80 out of 100.
        Run("touch PartyDoor");
        Assert.Equal(80, Get<Slider>("HealthBar").value);
        Assert.Equal(100, Get<Slider>("HealthBar").maxValue);
    }
}
