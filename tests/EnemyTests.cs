/*
 * Checks level 1's enemies: death by shots or by setting the static death flags, delayed removal
 * and the counters it drives, the timed reset of the muzzle flag, and that the trigger zone's
 * greeting is printed once.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 1, the enemies and the trigger zone: jobs 20 to 22.</summary>
public class EnemyTests : Scene
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so every test starts from a newly begun level
    /// 1.
    /// </summary>
    public EnemyTests() => Begin(1);

    [Fact]
    public void A_shot_enemy_dies_cries_once_and_is_removed_1_209_s_later()
    {
        Frames(1);
        Fire(3);
        GameObject enemy = GameObject.Find("Enemy1(Clone)");
        Assert.Contains("Enemy1(Clone) plays animation die", Printed);
        Assert.False(enemy.GetComponent<PatrolBehavior>().enabled);
        Assert.False(enemy.GetComponent<MarineTroopHitDownToRun>().enabled);
        Assert.False(enemy.GetComponent<ActivationCodeHitDown>().enabled);
        Assert.False(MSPFps.isdie1);

        Fire(3);
        // Splitting on the cry and subtracting one counts how often it occurs: the second burst at
        // an enemy that is already dead must not make it cry again.
        Assert.Equal(1, Printed.Split("sound enemy1Cry from Enemy1(Clone)").Length - 1);
        // The enemy is still present 1 s after the second burst and gone 0.2 s later; the invoke
        // output waits a further 0.8 s.
        Seconds(1);
        Assert.True(enemy != null);
        Seconds(0.2f);
        Assert.True(enemy == null);
        Assert.DoesNotContain("invoke called", Printed);
        Seconds(0.8f);
        Assert.Contains("invoke called", Printed);
    }

    [Fact]
    public void Each_kind_plays_its_death_and_status2_and_status4_count_removals()
    {
        Frames(1);
        // Setting the flags directly kills four kinds in the next frame without a shot; Enemy1's
        // flag is not set, so it stays.
        MSPFps.isdie2 = MSPFps.isdie4 = MSPFps.isdie10 = MSPFps.isdie37 = true;
        Frames(1);
        Assert.Contains("Enemy2(Clone) plays animation die", Printed);
        Assert.Contains("Enemy4(Clone) plays animation die", Printed);
        Assert.Contains("Enemy10(Clone) plays animation die", Printed);
        Assert.Contains("Enemy37(Clone) plays animation Daying_on_back", Printed);
        Assert.Equal(0, status2.counter);
        Seconds(1.3f);
        Assert.Equal(1, status2.counter);
        Assert.True(status2.ischeck);
        Assert.Equal(1, status4.counter);
        Assert.Null(GameObject.Find("Enemy37(Clone)"));
        Assert.NotNull(GameObject.Find("Enemy1(Clone)"));
    }

    [Fact]
    public void Muzzle_flag_is_cleared_0_9_s_after_it_is_set()
    {
        Frames(1);
        MarineTroopHitDownToRun.ismuzzle = true;
        Seconds(0.8f);
        Assert.True(MarineTroopHitDownToRun.ismuzzle);
        Seconds(0.2f);
        Assert.False(MarineTroopHitDownToRun.ismuzzle);
    }

    [Fact]
    public void Trigger_zone_greets_the_cube_only()
    {
        Frames(1);
        Assert.Contains("yeeeeeeeeeee", Printed);
        Touch(5, TouchPhase.Began, 100, 100);
        Touch(5, TouchPhase.Moved, 100, 0);
        // Dragging the pad down walks the player back to z ≈ −10, and the count must stay at the
        // single greeting from the first frame.
        Frames(25);
        Assert.InRange(GameObject.Find("Player").transform.position.z, -11f, -9f);
        Assert.Equal(1, Printed.Split("yeeeeeeeeeee").Length - 1);
    }
}
