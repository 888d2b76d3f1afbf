// The host's part of the editor: the match scenes (build scenes 2 to 7), one builder with extras per
// track: the spawn manager, both ships with their children, pads, walls, platforms, the HUD,
// cameras, and the bullet, missile and explosion prefabs; the start line and checkpoints on the
// timed tracks, the cog wheels on CogWheels and the liquid on Likvidous. The arena runs from -160
// to 160 across and -60 to 90 up; player 1's pad is on the left, player 2's on the right.
using UnityEngine;

/// <summary>
/// Builds one match scene on top of Scenes.Common(false) and wires the game's components together
/// by setting their fields. The ships are made first, because the spawn manager takes their
/// colliders and heights and each pad's fuel trigger takes the ship's controller and weapon menu.
/// Bullets, missiles, fragments, effects and explosions become prefabs through Build.Prefab and are
/// handed to the scripts that use them. The level name taken from Scenes.Names decides the extras,
/// so the strings compared here must match those names exactly.
/// </summary>
public static class MatchScene
{
    /// <summary>
    /// This is the height of the pads' top face, and ships are placed 0.61 above it. A ship's
    /// 1.2-high box then reaches down to -49.99, just clear of the pad, whose 1-high box centred at
    /// -50.5 tops out at -50.
    /// </summary>
    const float PadTop = -50;

    public static void Build(int index)
    {
        Scenes.Common(false);
        string level = Scenes.Names[index];
        // These are exact-name tests: a track whose name differs from its Names entry gets no
        // start line, and no error.
        bool timed = level == "Scene2 - CavedIn" || level == "Scene3 - CogWheels" || level == "SceneX - TutorialTrack";

        // global:: is needed because inside this class Build alone names the method Build, not the
        // Build class.
        GameObject spawn = global::Build.Obj("SpawnManager", "SpawnManager");
        SpawnManagerScript spawnManager = global::Build.Add<SpawnManagerScript>(spawn);
        spawnManager.spawnAnimPause = 0.3f;

        ShipController ship1 = Ship(1, -60), ship2 = Ship(2, 60);
        spawnManager.explosionPlayer1 = Explosion(1);
        spawnManager.explosionPlayer2 = Explosion(2);
        spawnManager.exploSound1 = global::Build.Sound("ExploSound1");
        spawnManager.exploSound2 = global::Build.Sound("ExploSound2");
        spawnManager.startAnimSound1 = global::Build.Sound("StartAnimSound1");
        spawnManager.startAnimSound2 = global::Build.Sound("StartAnimSound2");
        spawnManager.lightPlayer1 = global::Build.Obj("LightPlayer1", null, null, -60, -40);
        spawnManager.lightPlayer2 = global::Build.Obj("LightPlayer2", null, null, 60, -40);
        // The spawn points take the height the ships were just placed at, so they must be built
        // after Ship.
        spawnManager.spwnP1 = global::Build.Obj("SpawnPoint1", null, null, -60, ship1.transform.position.y).transform;
        spawnManager.spwnP2 = global::Build.Obj("SpawnPoint2", null, null, 60, ship2.transform.position.y).transform;
        spawnManager.shipCollider1 = ship1.collider;
        spawnManager.shipCollider2 = ship2.collider;

        Pad(1, -60, ship1);
        Pad(2, 60, ship2);
        // Floor and ceiling are 328 wide, spanning -164 to 164 across the side walls. The floor's
        // 4-high box at -62 spans -64 to -60 and the ceiling's spans 90 to 94. The side walls at
        // ±162 span 160 to 164 across and -60 to 90 up, so the walls enclose the arena exactly.
        Wall(0, -62, 328, 4);
        Wall(0, 92, 328, 4);
        Wall(-162, 15, 4, 150);
        Wall(162, 15, 4, 150);
        // Platform returns the trigger, so the refilling scripts go on the trigger, not on the
        // block.
        global::Build.Add<FuelPlatform>(Platform("FuelPlatform", 0, 0));
        global::Build.Add<AmmunitionPlatform>(Platform("AmmunitionPlatform", 0, 40));

        global::Build.Add<FadePlayer1>(global::Build.Obj("Ship1LivesGUI", "Ship1LivesGUI"));
        global::Build.Add<FadePlayer2>(global::Build.Obj("Ship2LivesGUI", "Ship2LivesGUI"));
        foreach (string name in new[] { "PlatformAnimationAPlayer1", "PlatformAnimationBPlayer1", "PlatformAnimationAPlayer2", "PlatformAnimationBPlayer2" })
            global::Build.Obj(name, name).AddComponent<Animation>();
        global::Build.Obj("Camera1", "Cam1").AddComponent<Camera>();
        global::Build.Obj("Camera2", "Cam2").AddComponent<Camera>();
        GameObject hud = global::Build.Obj("HUD");
        global::Build.Add<HUDPlayer1>(hud);
        global::Build.Add<HUDPlayer2>(hud);
        global::Build.Add<HealthFuelBar>(hud);

        if (timed) StartLine(ship1, ship2);
        if (level == "Scene3 - CogWheels") CogWheels();
        if (level == "Scene4 - Likvidous")
        {
            // The water's 60 by 50 trigger box at (120, -35) spans 90 to 150 across and -60 to -10
            // up, so it rests on the floor's top face.
            GameObject water = global::Build.Obj("Water", "Water", null, 120, -35);
            global::Build.Box(water, 60, 50, true);
            global::Build.Add<Water2D>(water);
            global::Build.Add<Buoyancy2D>(water);
        }
    }

    static ShipController Ship(int n, float x)
    {
        GameObject ship = global::Build.Obj("Player" + n, "Player" + n, null, x, PadTop + 0.61f);
        Rigidbody body = global::Build.Body(ship, 0.55f, true);
        body.drag = 0.9f;
        body.angularDrag = 8;
        global::Build.Box(ship, 1.2f, 1.2f);
        ship.AddComponent<AudioSource>();
        ShipController controller = global::Build.Add<ShipController>(ship);
        controller.hitSound = global::Build.Sound("HitSound", ship);
        controller.landingSound = global::Build.Sound("LandingSound", ship);
        controller.platformImpact = global::Build.Sound("PlatformImpact", ship);
        controller.trail1 = global::Build.Particles("Trail1", ship);
        controller.trail2 = global::Build.Particles("Trail2", ship);
        controller.bubbles = global::Build.Particles("Bubbles", ship);
        controller.thrustEmitter = global::Build.Particles("ThrustEmitter", ship);
        controller.frost = global::Build.Particles("Frost", ship);
        controller.frost.AddComponent<AudioSource>();

        // The weapons child is tagged MissilePlayer1 or MissilePlayer2 and carries both the gun
        // and the missile launcher.
        GameObject weapons = global::Build.Obj("Weapons", "MissilePlayer" + n, ship, x, PadTop + 0.61f);
        weapons.AddComponent<AudioSource>();
        GunController gun = global::Build.Add<GunController>(weapons);
        gun.shipController = controller;
        // Ship runs once per player, so each ship gets its own bullet and missile prefabs.
        // AddComponent returns the component, and .gameObject leads back to the prefab.
        gun.bullet1 = Bullet("Bullet1").AddComponent<ProjectileHandler>().gameObject;
        gun.bullet1.GetComponent<ProjectileHandler>().damage = 5;
        gun.bullet2 = Bullet("Bullet2").AddComponent<ProjectileHandler1>().gameObject;
        gun.bullet2.GetComponent<ProjectileHandler1>().damage = 4;
        gun.bullet3 = Bullet("Bullet3").AddComponent<ProjectileHandler2>().gameObject;
        gun.bullet3.GetComponent<ProjectileHandler2>().damage = 4;
        LauncherController launcher = global::Build.Add<LauncherController>(weapons);
        launcher.shipController = controller;
        Missiles(launcher);

        // The two weapon-menu classes share no type here, so their sound fields are set by name
        // through reflection. Both classes need a public field for each name; otherwise GetField
        // returns null and SetValue throws.
        MonoBehaviour menu = n == 1 ? (MonoBehaviour)global::Build.Add<WeaponMenuPlayer1>(ship) : global::Build.Add<WeaponMenuPlayer2>(ship);
        foreach (string sound in new[] { "wpMenuEnterExit", "wpMenuUpDown", "wpMenuLeftRight", "wpMenuLeftRightAmmo", "wpMenuLeftRightFuel" })
            menu.GetType().GetField(sound).SetValue(menu, global::Build.Sound(sound, ship));
        if (n == 1)
        {
            Camera1Script cam = global::Build.Add<Camera1Script>(ship);
            cam.normalView = 10; cam.zoomOut = 0.1f; cam.zoomIn = 10;
        }
        else
        {
            Camera2Script cam = global::Build.Add<Camera2Script>(ship);
            cam.normalView = 10; cam.zoomOut = 0.1f; cam.zoomIn = 10;
        }
        return controller;
    }

    /// <summary>A spawn pad: a Platform-tagged pad to land on and, above it, the refuelling trigger.</summary>
    static void Pad(int n, float x, ShipController ship)
    {
        GameObject spawn = global::Build.Obj("Spawn" + n, "Spawn" + n, null, x, PadTop);
        global::Build.Box(global::Build.Obj("Pad", "Platform", spawn, x, PadTop - 0.5f), 10, 1);
        // The trigger is 2 high and centred 1 above the pad top, so it covers -50 to -48, where
        // the landed ship sits.
        GameObject trigger = global::Build.Obj("FuelTrigger", null, spawn, x, PadTop + 1);
        global::Build.Box(trigger, 10, 2, true);
        // Pad must run after Ship for the same player, because the fuel trigger fetches the weapon
        // menu that Ship added to the ship.
        if (n == 1)
        {
            FuelTrigger1 fuel = global::Build.Add<FuelTrigger1>(trigger);
            fuel.shipTrigger = ship;
            fuel.weaponMenuPlayer1 = ship.GetComponent<WeaponMenuPlayer1>();
        }
        else
        {
            FuelTrigger2 fuel = global::Build.Add<FuelTrigger2>(trigger);
            fuel.shipTrigger = ship;
            fuel.weaponMenuPlayer2 = ship.GetComponent<WeaponMenuPlayer2>();
        }
    }

    /// <summary>A Platform-tagged block with a trigger above it for the refilling script.</summary>
    static GameObject Platform(string name, float x, float y)
    {
        // The block's top face lies at y and its trigger spans y to y + 2, the same layout as the
        // pads. The fuel platform's block therefore tops out at 0 and the ammunition platform's at
        // 40.
        global::Build.Box(global::Build.Obj(name + "Block", "Platform", null, x, y - 0.5f), 10, 1);
        GameObject trigger = global::Build.Obj(name, null, null, x, y + 1);
        global::Build.Box(trigger, 10, 2, true);
        return trigger;
    }

    static void Wall(float x, float y, float width, float height)
    {
        global::Build.Box(global::Build.Obj("Wall", "Wall", null, x, y), width, height);
    }

    /// <summary>
    /// Each projectile gets a body and a square box of the given size, and the finished object goes
    /// through Build.Prefab.
    /// </summary>
    static GameObject Projectile(string name, string tag, float size)
    {
        GameObject p = global::Build.Obj(name, tag);
        global::Build.Body(p, 0.1f, false);
        global::Build.Box(p, size, size);
        return global::Build.Prefab(p);
    }

    static GameObject Bullet(string name) { return Projectile(name, "Bullet", 0.3f); }

    /// <summary>
    /// A sound effect carries only an AudioSource, and a visual one only a ParticleSystem.
    /// </summary>
    static GameObject Effect(string name, bool sound)
    {
        GameObject fx = global::Build.Obj(name);
        if (sound) fx.AddComponent<AudioSource>(); else fx.AddComponent<ParticleSystem>();
        return global::Build.Prefab(fx);
    }

    static GameObject Fragments(string name, int damage)
    {
        // Fragments are Untagged, unlike the bullets and missiles, and get a timeToLive of 2.
        GameObject piece = Projectile(name, "Untagged", 0.3f);
        MissileHandler1Fragment fragment = piece.AddComponent<MissileHandler1Fragment>();
        fragment.damage = damage;
        fragment.timeToLive = 2;
        return piece;
    }

    static void Missiles(LauncherController launcher)
    {
        GameObject missile1 = Projectile("Missile1", "Missile", 0.5f);
        MissileHandler1 handler1 = missile1.AddComponent<MissileHandler1>();
        handler1.missileSpeed = 30; handler1.fragmentSpeed = 3; handler1.damage = 20;
        handler1.spread = Fragments("Missile1Spread", 5);
        handler1.Missile1SmokeFx = Effect("Missile1Smoke", false);
        handler1.exploSound = Effect("Missile1Sound", true);
        launcher.missile1 = missile1;

        // Missile2 is built without Projectile, so it gets no body and no box.
        GameObject missile2 = global::Build.Prefab(global::Build.Obj("Missile2", "Missile"));
        MissileHandler2 handler2 = missile2.AddComponent<MissileHandler2>();
        handler2.damage = 12; handler2.timeToLive = 3;
        handler2.Missile2ExplodeFx = Effect("Missile2Explode", false);
        handler2.exploSound = Effect("Missile2Sound", true);
        launcher.missile2 = missile2;

        GameObject missile3 = Projectile("Missile3", "Missile", 0.5f);
        MissileHandler3 handler3 = missile3.AddComponent<MissileHandler3>();
        handler3.damage = 25; handler3.missileLaunchSpeed = 20; handler3.homingMaxRange = 40; handler3.homingSpeed = 25;
        handler3.missileTurnSpeed = 200; handler3.homingSpeedScale = 90; handler3.homingTurnAccelScale = 120;
        handler3.missileTimeOut = 6; handler3.noTargetTimeOut = 2;
        launcher.missile3 = missile3;

        GameObject missile4 = Projectile("Missile4", "Missile", 0.5f);
        MissileHandler4 handler4 = missile4.AddComponent<MissileHandler4>();
        handler4.missileSpeed = 25; handler4.damage = 15;
        handler4.exploSound = Effect("Missile4Sound", true);
        handler4.fragments1 = Fragments("Missile4Ring1", 3);
        handler4.fragments2 = Fragments("Missile4Ring2", 3);
        launcher.missile4 = missile4;
    }

    /// <summary>A ship's explosion: 24 Fragment pieces thrown out in a ring.</summary>
    static GameObject Explosion(int n)
    {
        GameObject explosion = global::Build.Obj("ExplosionPlayer" + n, "ExplosionPlayer" + n);
        Explosion blast = explosion.AddComponent<Explosion>();
        blast.fragmentSpeed = 6;
        // The array length and the loop bound must both stay 24. Each fragment is its own prefab,
        // not a child of the explosion.
        blast.shipFragments = new GameObject[24];
        for (int i = 0; i < 24; i++)
        {
            GameObject piece = Projectile("ShipFragment" + i, "Untagged", 0.3f);
            piece.AddComponent<Fragment>().damage = 5;
            blast.shipFragments[i] = piece;
        }
        return global::Build.Prefab(explosion);
    }

    /// <summary>The start line (left half, then CheckPointStart on the right half) and three
    /// checkpoints, listed in order in each ship's ShipCheckPoint.</summary>
    static void StartLine(ShipController ship1, ShipController ship2)
    {
        // The two 2-wide triggers at x -1 and 1 touch, together covering -2 to 2 across and -40 to
        // -20 up.
        global::Build.Box(global::Build.Obj("CheckpointLeft", null, null, -1, -30), 2, 20, true).gameObject.AddComponent<CheckpointLeftTrigger>();
        global::Build.Box(global::Build.Obj("CheckPointStart", "CheckPointStart", null, 1, -30), 2, 20, true).gameObject.AddComponent<CheckPointStart>();
        Transform[] points = new Transform[3];
        // Each row is an x, y pair: checkpoint 1 sits at (100, 0), 2 at (0, 60) and 3 at (-100,
        // 0).
        float[,] at = { { 100, 0 }, { 0, 60 }, { -100, 0 } };
        for (int i = 0; i < 3; i++)
        {
            GameObject point = global::Build.Obj("CheckPoint" + (i + 1), null, null, at[i, 0], at[i, 1]);
            global::Build.Box(point, 10, 10, true);
            point.AddComponent<CheckPoint>();
            points[i] = point.transform;
        }
        // Both ships share one points array, so a change to it reaches both.
        ship1.gameObject.AddComponent<ShipCheckPoint>().checkPointArray = points;
        ship2.gameObject.AddComponent<ShipCheckPoint>().checkPointArray = points;
    }

    static void CogWheels()
    {
        GameObject cogs = global::Build.Obj("CogWheelTrigger", null, null, 0, 70);
        global::Build.Box(cogs, 8, 8);
        CogWheelTrigger trigger = cogs.AddComponent<CogWheelTrigger>();
        // The wheels are children of the trigger object, 6 to either side of it.
        trigger.cogWheelLeft = global::Build.Obj("CogWheelLeft", null, cogs, -6, 70);
        trigger.cogWheelRight = global::Build.Obj("CogWheelRight", null, cogs, 6, 70);
        trigger.rotationSpeed = 60;
    }
}
