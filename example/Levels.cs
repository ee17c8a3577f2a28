/*
 * Builds the objects of the game's four levels and hands their builders to Host. Register maps
 * each level number to a method, and Host's Load calls that method whenever the level loads. The
 * menu level makes one object carrying the Menu script with its textures, skin and sounds. Level 1
 * builds the player's object tree, fills the MSPFps fields, makes five enemy templates, the
 * spawner and its five origin points, then places the ground and the props. Levels 2 and 3 each
 * make one object holding an ad test script. Templates are taken out of the scene with
 * Host.MakePrefab, so Host's frame loop gives them no Start or Update, and View is the static link
 * Program reads to report the camera.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's four levels, as its scenes hold them: objects built from the project's own classes,
/// with what the inspector would set on them. Art is named blank placeholders.
/// </summary>
public static class Levels
{
    /// <summary>The camera that `screen` reports; the menu and the ad scenes have none.</summary>
    public static Camera View;

    /// <summary>
    /// Each number's builder replaces any earlier one for that number; level 1's lambda keeps the
    /// rotate mode, so every reload of level 1 builds the player with the mode given on the command
    /// line.
    /// </summary>
    public static void Register(MSPFps.RotateC rotate)
    {
        Host.Register(0, MainMenu);
        Host.Register(1, () => Game(rotate));
        Host.Register(2, () => new GameObject("Heyzap test").AddComponent<hyzaa>());
        Host.Register(3, () => new GameObject("Leadbolt test").AddComponent<leadsbool>());
    }

    public static void MainMenu()
    {
        // Host's Load destroys the old scene but does not touch this static field, so the menu
        // clears it; Program's screen command tests it before printing camera details.
        View = null;
        GameObject go = new GameObject("Menu");
        go.AddComponent<AudioSource>().clip = new AudioClip("music");
        go.AddComponent<Rigidbody>();
        Menu menu = go.AddComponent<Menu>();
        menu.title = new Texture("title");
        menu.background = new Texture("background");
        menu.musicOnText = new Texture("musicOn");
        menu.musicOffText = new Texture("musicOff");
        menu.texSoundOn = new Texture("soundOn");
        menu.texSoundOff = new Texture("soundOff");
        menu.texQuit = new Texture("quitDialog");
        menu.mySkin = new GUISkin();
        menu.mySkin.customStyles = new[] { Style("button"), Style("style1"), Style("style2"), Style("moreGames"), Style("play") };
        menu.buttonClick = new AudioClip("click");
    }

    /// <summary>
    /// The player tree is Player, then PlayerCam 0.8 up, then Arms, then Rifle with its Muzzle 0.5
    /// ahead; Knife, Arm1 and Arm2 also hang from Arms.
    /// </summary>
    public static void Game(MSPFps.RotateC rotate)
    {
        // The player stands at the origin, facing +z, its camera 0.8 above it.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>().radius = 1;
        player.AddComponent<AudioSource>();
        GameObject cam = Child("PlayerCam", player, new Vector3(0, 0.8f, 0));
        View = cam.AddComponent<Camera>();
        View.fieldOfView = 42;
        GameObject arms = Child("Arms", cam, Vector3.zero);
        GameObject weapon1 = Child("Rifle", arms, Vector3.zero);
        // The muzzle flash starts hidden, and the rifle's WeaponClass is the only one that holds
        // it.
        Renderer muzzle = Child("Muzzle", weapon1, new Vector3(0, 0, 0.5f)).AddComponent<Renderer>();
        muzzle.enabled = false;

        MSPFps fps = player.AddComponent<MSPFps>();
        fps.RotateControl = rotate;
        fps.PlayerCam = cam.transform;
        fps.AxeArms = arms.transform;
        // The knife's renderer starts off, so the rifle, entry 0 of WeaponList, is the weapon
        // shown at start.
        fps.Weapon1R = weapon1.AddComponent<Renderer>();
        fps.Weapon2R = Child("Knife", arms, Vector3.zero).AddComponent<Renderer>();
        fps.Weapon2R.enabled = false;
        fps.Arm1R = Child("Arm1", arms, Vector3.zero).AddComponent<Renderer>();
        fps.Arm2R = Child("Arm2", arms, Vector3.zero).AddComponent<Renderer>();
        // Textures gives the rifle clips0 to clips4 and the knife knife0; the knife keeps the
        // other WeaponClass defaults, firearms false among them.
        fps.WeaponList = new[]
        {
            new MSPFps.WeaponClass { firearms = true, fireRate = 0.1f, bulletperClip = 30, WeaponPower = 1, Muzzle = muzzle, shootSound = new AudioClip("shot"), WeaponBulletGUI = Textures("clips", 0, 5) },
            new MSPFps.WeaponClass { WeaponPower = 2, WeaponBulletGUI = Textures("knife", 0, 1) },
        };
        // Life textures run from life1 to life10, while crosshairs start at 0 and run from
        // crosshair0 to crosshair10.
        fps.MSPControl.LifeCounterGUI = Textures("life", 1, 10);
        fps.MSPControl.CrossHairGUI = Textures("crosshair", 0, 11);
        // Blood and Sparkle are empty objects kept out of the scene, so they exist only as
        // templates.
        fps.Blood = Prefab("Blood");
        fps.Sparkle = Prefab("Sparkle");

        // Five enemies in view, 20 ahead; each slot has its own kind.
        EnemySpawner spawner = new GameObject("EnemySpawner").AddComponent<EnemySpawner>();
        // The number picks the enemy's name, tag, cry clip and status script: 4 gives Enemy4, tag
        // enemy4, clip enemy4Cry and a status4 script.
        spawner.enemy1 = Enemy(1, typeof(status1));
        spawner.enemy2 = Enemy(2, typeof(status2));
        spawner.enemy3 = Enemy(4, typeof(status4));
        spawner.enemy4 = Enemy(10, typeof(status10));
        spawner.enemy5 = Enemy(37, typeof(status37));
        // Origin point i+1 sits at across[i], so Enemy_Origin_pt4 lands at (-12, 0.8, 20).
        float[] across = { 0, -6, 6, -12, 12 };
        for (int i = 0; i < 5; i++)
            new GameObject("Enemy_Origin_pt" + (i + 1)).transform.position = new Vector3(across[i], 0.8f, 20);

        // The ground is the top of a large sphere; the rest are props around the player.
        Collider terrain = Thing("Terrain", "Terrain", new Vector3(0, -1000, 0), 1000);
        Thing("Barrel", "barrel", new Vector3(-8, 0.8f, 8), 0.5f);
        Thing("HealthUp", "HealthUp", new Vector3(4, 0.5f, 0), 0.5f).isTrigger = true;
        Thing("BulletUp", "BulletUp", new Vector3(-4, 0.5f, 0), 0.5f).isTrigger = true;
        // The cube shares the zone's centre (0, 1, -10) and has a Rigidbody; the zone carries the
        // triggr script.
        Collider zone = Thing("TriggerZone", "Untagged", new Vector3(0, 1, -10), 2);
        zone.isTrigger = true;
        zone.gameObject.AddComponent<triggr>();
        Thing("Cube", "cube", new Vector3(0, 1, -10), 0.5f).gameObject.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Builds one enemy template. The status type is known only at run time, so its
    /// patrolBehaviour, marine, activHit and zombieAttack1 fields are set by reflection. A status
    /// class without one of these fields makes GetField return null, and SetValue then throws. The
    /// enemy is then taken out of the scene, so it gets no frame calls itself.
    /// </summary>
    static GameObject Enemy(int n, Type status)
    {
        GameObject enemy = new GameObject("Enemy" + n) { tag = "enemy" + n };
        enemy.AddComponent<Collider>().radius = 1;
        enemy.AddComponent<Animation>();
        enemy.AddComponent<AudioSource>();
        Component script = enemy.AddComponent(status);
        status.GetField("patrolBehaviour").SetValue(script, enemy.AddComponent<PatrolBehavior>());
        status.GetField("marine").SetValue(script, enemy.AddComponent<MarineTroopHitDownToRun>());
        status.GetField("activHit").SetValue(script, enemy.AddComponent<ActivationCodeHitDown>());
        status.GetField("zombieAttack1").SetValue(script, new AudioClip("enemy" + n + "Cry") { length = 1 });
        Host.MakePrefab(enemy);
        return enemy;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        Host.MakePrefab(prefab);
        return prefab;
    }

    /// <summary>
    /// The parent is set before localPosition, so the offset is measured from the parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Returns the collider rather than the object, so callers can set isTrigger at once or reach
    /// gameObject to add scripts.
    /// </summary>
    static Collider Thing(string name, string tag, Vector3 position, float radius)
    {
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.position = position;
        Collider collider = thing.AddComponent<Collider>();
        collider.radius = radius;
        return collider;
    }

    /// <summary>
    /// Names run from name+first to name+(first+count-1); a count of 0 gives an empty array.
    /// </summary>
    static Texture[] Textures(string name, int first, int count)
    {
        Texture[] textures = new Texture[count];
        for (int i = 0; i < count; i++) textures[i] = new Texture(name + (first + i));
        return textures;
    }

    static GUIStyle Style(string name) => new GUIStyle { name = name };
}
