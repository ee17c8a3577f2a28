/*
 * Runs levels 2 and 3 and checks that each starts its ad service in the first frame, and that a
 * click on its button both calls the ad module and loads another level.
 */
using UnityEngine;
using Xunit;

/// <summary>Levels 2 and 3, the ad test scenes: jobs 23 and 24.</summary>
public class AdSceneTests : Scene
{
    [Fact]
    public void Heyzap_scene_starts_heyzap_and_its_button_loads_the_menu_and_shows_an_interstitial()
    {
        Begin(2);
        Frames(1);
        Assert.Contains("HeyzapAds.start(YOUR_HEYZAP_PUBLISHER_ID, " + HeyzapAds.FLAG_NO_OPTIONS + ")", Printed);
        // This one click must both show the interstitial and load level 0, so the Menu object
        // exists afterwards.
        Click(200, 150);
        Assert.Contains("HZInterstitialAd.show(default)", Printed);
        Assert.Contains("level 0 loaded", Printed);
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void Leadbolt_scene_caches_and_starts_a_session_and_its_button_loads_the_game_and_the_module()
    {
        Begin(3);
        Frames(1);
        Assert.Contains("AppTrackerAndroid.loadModuleToCache(inapp)", Printed);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.Contains("AppTrackerAndroid.startSession(YOUR_LEADBOLT_API_KEY)", Printed);
        Click(200, 150);
        Assert.Contains("AppTrackerAndroid.loadModule(inapp)", Printed);
        Assert.Contains("level 1 loaded", Printed);
        Assert.NotNull(GameObject.Find("Player"));
    }
}
