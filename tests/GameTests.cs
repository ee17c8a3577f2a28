/*
 * Plays level 1 through touches, slides and timed frames, and checks the player. It covers enemy
 * spawning, walking, and turning by slide, tilt or gyroscope. It also covers shooting and what
 * each shot hits, reloading, switching to the knife, aiming, damage, pickups, and the HUD's
 * textures and positions.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 1, the player: jobs 8 to 19, then the rules they rest on.</summary>
public class GameTests : Scene
{
    public GameTests() => Begin(1);

    Transform Body => GameObject.Find("Player").transform;

    void Walk(float dx, int frames)
    {
        Touch(5, TouchPhase.Began, 100, 100);
        Touch(5, TouchPhase.Moved, 100 + dx, 100);
        // The hold lasts frames − 3 frames, so Walk(100, 10) holds a sideways drag of 100 pixels
        // for 7 frames.
        Frames(frames - 3);
        Touch(5, TouchPhase.Ended, 100 + dx, 100);
    }

    // Looks down at the ground ahead and holds fire until the magazine is empty and reloading.
    void EmptyMagazineAtTheGround()
    {
        Slide(0, -100);
        Frames(40);
        // Stepping one frame at a time releases the hold in the frame the magazine reaches zero,
        // so the reload times that callers check start from there.
        Touch(1, TouchPhase.Began, 700, 50);
        while (Rifle.bulletinMagasine > 0) Frames(1);
        Touch(1, TouchPhase.Ended, 700, 50);
    }

    [Fact]
    public void Spawner_places_five_enemies_and_brings_one_back_at_its_origin_4_s_after_it_is_destroyed()
    {
        Frames(1);
        string[] enemies = { "Enemy1", "Enemy2", "Enemy4", "Enemy10", "Enemy37" };
        // Origin points 1 to 5 pair with the enemy kinds in this order, and positions are compared
        // as printed text.
        for (int i = 0; i < 5; i++)
            Assert.Equal(GameObject.Find("Enemy_Origin_pt" + (i + 1)).transform.position.ToString(), GameObject.Find(enemies[i] + "(Clone)").transform.position.ToString());

        GameObject enemy = GameObject.Find("Enemy2(Clone)");
        UnityEngine.Object.Destroy(enemy);
        // Destroy acts at the end of the frame, so one frame is enough for the reference to
        // compare equal to null; the replacement appears between 3.9 s and 4.1 s later, at origin
        // point 2.
        Frames(1);
        Assert.True(enemy == null);
        Seconds(3.9f);
        Assert.Null(GameObject.Find("Enemy2(Clone)"));
        Seconds(0.2f);
        Assert.Equal("(-6.0, 0.8, 20.0)", GameObject.Find("Enemy2(Clone)").transform.position.ToString());
    }

    [Fact]
    public void Move_pad_walks_the_player_on_the_ground_and_diagonals_are_not_faster()
    {
        Touch(5, TouchPhase.Began, 100, 100);
        Touch(5, TouchPhase.Moved, 100, 200);
        Vector3 start = Body.position;
        Frames(10);
        float straight = (Body.position - start).magnitude;
        Assert.True(Body.position.z > start.z);

        // The drag grows from (0, 100) to (100, 100) off the touch start, that is 141 pixels
        // instead of 100, yet the distance covered in 10 frames must stay within 2%.
        Touch(5, TouchPhase.Moved, 200, 200);
        start = Body.position;
        Frames(10);
        Assert.InRange((Body.position - start).magnitude, straight * 0.98f, straight * 1.02f);
        Assert.Equal(0, Body.position.y);
    }

    [Fact]
    public void Sliding_turns_the_body_and_pitches_the_camera_within_60_degrees()
    {
        Frames(1);
        Slide(100, 0);
        Frames(60);
        // The camera's world yaw matches the body's, so it turns with the body.
        Assert.InRange(Body.eulerAngles.y, 18.5f, 19f);
        Assert.InRange(View.transform.eulerAngles.y, 18.5f, 19f);

        Slide(0, 2000);
        Frames(60);
        // A 2000-pixel slide up is held at the limit: 300° is −60° of pitch, and only the camera
        // pitches while the body's x stays 0.
        Assert.InRange(View.transform.localRotation.eulerAngles.x, 299f, 300.1f);
        Assert.Equal(0, Body.eulerAngles.x);
    }

    [Fact]
    public void Tilting_turns_the_player_in_accelerometer_mode()
    {
        // Begin again replaces the constructor's scene with one in accelerometer mode.
        Begin(1, MSPFps.RotateC.Accelerometer);
        Host.Tilt(new Vector3(-0.5f, -0.2f, 0));
        Frames(30);
        Assert.InRange(Body.eulerAngles.y, 3f, 9f);
        Assert.InRange(View.transform.localRotation.eulerAngles.x, -0.1f, 0.1f);
    }

    [Fact]
    public void Gyroscope_attitude_turns_the_player_in_gyroscope_mode()
    {
        Begin(1, MSPFps.RotateC.gyroscope);
        Host.Gyro(Quaternion.Euler(0, 45, 0));
        Frames(60);
        Assert.NotNull(GameObject.Find("FakeCam4Gyro"));
        // A 45° yaw in the attitude shows up as 45° of camera pitch while the body's yaw stays
        // near 0; adding 180 before the modulo lets both 359.8° (giving 179.8) and 0.2° (giving
        // 180.2) pass.
        Assert.InRange(View.transform.eulerAngles.x, 44.5f, 45.5f);
        Assert.InRange((Body.eulerAngles.y + 180) % 360, 179.5f, 180.5f);
    }

    [Fact]
    public void Gyroscope_mode_without_a_gyroscope_falls_back_to_sliding()
    {
        // The gyroscope is switched off before Begin, so the scene finds none from its start and
        // builds no FakeCam4Gyro.
        Host.SetGyroscope(false);
        Begin(1, MSPFps.RotateC.gyroscope);
        Frames(1);
        Assert.Null(GameObject.Find("FakeCam4Gyro"));
        Slide(100, 0);
        Frames(60);
        Assert.InRange(Body.eulerAngles.y, 18.5f, 19f);
    }

    [Fact]
    public void Holding_fire_shoots_at_the_fire_rate_through_the_crosshair()
    {
        Frames(1);
        Fire(12);
        // Fire(12) spends four rounds, 30 − 4 = 26, one per shot sound, and a hit on Enemy1 ahead
        // leaves blood at z 19; the crosshair texture drops from crosshair10 to crosshair9.
        Assert.Equal(26, Rifle.bulletinMagasine);
        Assert.Equal(4, Printed.Split("sound shot from Player").Length - 1);
        Assert.Contains("made Blood(Clone) at (0.0, 0.8, 19.0)", Printed);
        Assert.Contains("Muzzle shown", Printed);
        Assert.Contains("Enemy1(Clone) plays animation die", Printed);
        Assert.Equal("crosshair9", Controls.GUIObject.CrossHairGui.name);
    }

    [Fact]
    public void Shots_at_the_sky_and_from_a_firearm_without_a_muzzle_still_fire()
    {
        Slide(0, 300);
        Frames(40);
        Fire(4);
        Assert.Contains("sound shot from Player", Printed);
        Assert.DoesNotContain("made Blood", Printed);

        Rifle.Muzzle = null;
        Output.GetStringBuilder().Clear();
        Fire(12);
        Assert.Equal(4, Printed.Split("sound shot from Player").Length - 1);
        Assert.DoesNotContain("error", Printed);
    }

    [Fact]
    public void Shots_at_the_ground_sparkle_and_at_the_barrel_set_isbarrel()
    {
        Slide(-240, 0);
        Frames(60);
        Fire(4);
        Assert.True(MSPFps.isbarrel);
        Assert.DoesNotContain("made Blood", Printed);

        Slide(0, -100);
        Frames(40);
        Fire(4);
        Assert.Contains("made Sparkle(Clone)", Printed);
        Assert.DoesNotContain("error", Printed);
    }

    [Fact]
    public void Empty_magazine_reloads_by_itself_in_2_s_and_the_clip_texture_follows()
    {
        EmptyMagazineAtTheGround();
        // The reload completes between 1.8 s and 2.0 s after the magazine empties; 120 rounds were
        // in reserve, so 30 move in and 90 remain, and the clip texture drops from clips4 to
        // clips3.
        Seconds(1.8f);
        Assert.Equal(0, Rifle.bulletinMagasine);
        Seconds(0.2f);
        Assert.Equal(30, Rifle.bulletinMagasine);
        Assert.Equal(90, Rifle.bulletleft);
        Assert.Equal("clips3", Controls.GUIObject.WeaponGUI.name);
        Assert.Equal("crosshair10", Controls.GUIObject.CrossHairGui.name);
    }

    [Fact]
    public void A_tap_reloads_a_part_magazine_a_full_one_at_once_and_none_without_rounds()
    {
        Frames(1);
        Fire(12);
        TapWeapon();
        // During the reload the magazine reads 0; at 2 s it is full, and only the four spent
        // rounds come from the reserve: 120 − 4 = 116.
        Seconds(1.9f);
        Assert.Equal(0, Rifle.bulletinMagasine);
        Seconds(0.1f);
        Assert.Equal(30, Rifle.bulletinMagasine);
        Assert.Equal(116, Rifle.bulletleft);

        // Full: the reload ends in its frame, so a swipe right after it switches weapon.
        TapWeapon();
        SwipeWeapon();
        Assert.True(Controls.HideCrossHair);
        SwipeWeapon();

        // Nothing left: no shot, and no reload.
        Rifle.bulletinMagasine = 0;
        Rifle.bulletleft = 0;
        Output.GetStringBuilder().Clear();
        Fire(10);
        TapWeapon();
        Seconds(2.1f);
        Assert.DoesNotContain("sound shot", Printed);
        Assert.Equal(0, Rifle.bulletinMagasine);
    }

    [Fact]
    public void A_swipe_from_the_weapon_button_switches_to_the_knife_and_back()
    {
        Frames(1);
        SwipeWeapon();
        Assert.True(Controls.HideCrossHair);
        Assert.Equal("knife0", Controls.GUIObject.WeaponGUI.name);
        // The rifle is still shown as the swipe starts and gives way to the knife within 60
        // frames, with the arm hidden and no crosshair drawn.
        Assert.True(Player.Weapon1R.enabled);
        Frames(60);
        Assert.False(Player.Weapon1R.enabled);
        Assert.True(Player.Weapon2R.enabled);
        Assert.False(Player.Arm1R.enabled);
        Assert.DoesNotContain("crosshair", Drawn);

        SwipeWeapon();
        Frames(60);
        Assert.True(Player.Weapon1R.enabled);
        Assert.Equal("clips4", Controls.GUIObject.WeaponGUI.name);
        Assert.Contains("crosshair10", Drawn);
    }

    [Fact]
    public void Aiming_narrows_the_view_halves_the_turn_and_hides_the_crosshair()
    {
        Frames(1);
        TapAim();
        Frames(40);
        // After 40 frames of aiming the view is about 34° wide, and the same 100-pixel slide then
        // turns about 9.3°, against 18.5° to 19° when not aiming.
        Assert.InRange(View.fieldOfView, 34f, 34.5f);
        Assert.DoesNotContain("crosshair", Drawn);
        Slide(100, 0);
        Frames(60);
        Assert.InRange(Body.eulerAngles.y, 9.2f, 9.5f);

        TapAim();
        Frames(40);
        Assert.InRange(View.fieldOfView, 41.5f, 42f);
        Assert.Contains("crosshair", Drawn);
    }

    [Fact]
    public void No_aiming_with_the_knife_and_no_switching_while_aiming()
    {
        Frames(1);
        TapAim();
        SwipeWeapon();
        Frames(60);
        Assert.Equal("clips4", Controls.GUIObject.WeaponGUI.name);
        Assert.False(Player.Weapon2R.enabled);

        TapAim();
        Frames(60);
        SwipeWeapon();
        // With the knife out, a tap on aim sets no AimPos and leaves the view at its normal width.
        TapAim();
        Frames(40);
        Assert.False(Controls.AimPos);
        Assert.True(View.fieldOfView > 41.9f);
    }

    [Fact]
    public void Hit_lowers_health_and_the_life_texture_follows()
    {
        Frames(1);
        // 10 − 3 leaves health 7, which the next frame's HUD shows as life7.
        GameObject.Find("Player").SendMessage("Hit", 3, SendMessageOptions.RequireReceiver);
        Frames(1);
        Assert.Equal("life7", Controls.GUIObject.LifeGUI.name);
        Assert.Contains("life7", Drawn);

        // A blow above the health left stops at the first life texture.
        Seconds(2.1f);
        Player.SendMessage("Hit", 10, SendMessageOptions.RequireReceiver);
        Assert.Equal("life1", Controls.GUIObject.LifeGUI.name);
        Assert.DoesNotContain("error", Printed);
    }

    [Fact]
    public void Hits_during_the_cooldown_or_at_health_1_are_ignored()
    {
        Frames(1);
        Player.SendMessage("Hit", 3, SendMessageOptions.RequireReceiver);
        Seconds(1.9f);
        // A hit 1.9 s after the last is ignored; at 2.1 s a hit of 6 takes 7 down to 1, and a hit
        // at health 1 changes nothing.
        Player.SendMessage("Hit", 3, SendMessageOptions.RequireReceiver);
        Assert.Equal("life7", Controls.GUIObject.LifeGUI.name);
        Seconds(0.2f);
        Player.SendMessage("Hit", 6, SendMessageOptions.RequireReceiver);
        Assert.Equal("life1", Controls.GUIObject.LifeGUI.name);
        Seconds(2.1f);
        Player.SendMessage("Hit", 1, SendMessageOptions.RequireReceiver);
        Assert.Equal("life1", Controls.GUIObject.LifeGUI.name);
    }

    [Fact]
    public void HealthUp_heals_up_to_the_maximum_and_is_removed()
    {
        Frames(1);
        Player.SendMessage("Hit", 3, SendMessageOptions.RequireReceiver);
        // Walking right for 10 frames reaches the HealthUp, which restores health 7 to the full
        // life10.
        Walk(100, 10);
        Assert.Equal("life10", Controls.GUIObject.LifeGUI.name);
        Assert.Contains("destroyed HealthUp", Printed);
        Assert.Null(GameObject.Find("HealthUp"));
    }

    [Fact]
    public void BulletUp_adds_a_clip_only_below_the_maximum()
    {
        Frames(1);
        // At the full 120 the BulletUp to the left stays in place; after a reload leaves 90, the
        // second visit adds its 30 for 120 and clips4.
        Walk(-100, 10);
        Assert.Equal(120, Rifle.bulletleft);
        Walk(100, 10);

        EmptyMagazineAtTheGround();
        Seconds(2);
        Assert.Equal("clips3", Controls.GUIObject.WeaponGUI.name);
        Walk(-100, 10);
        Assert.Equal("clips4", Controls.GUIObject.WeaponGUI.name);
        Assert.Equal(120, Rifle.bulletleft);
    }

    [Fact]
    public void HUD_draws_life_clips_and_a_crosshair_that_sways_with_the_look()
    {
        Frames(1);
        // The crosshair rests at (376, 216), and a slide left moves it to an x whose printed form
        // begins with 3.
        Assert.Contains("life10 at (10, 10)", Drawn);
        Assert.Contains("clips4 at (646, 10)", Drawn);
        Assert.Contains("crosshair10 at (376, 216)", Drawn);
        Slide(-100, 0);
        Assert.DoesNotContain("crosshair10 at (376, 216)", Drawn);
        Assert.Contains("crosshair10 at (3", Drawn);
    }
}
