// Builds the game's scenes in code, as the Unity editor would have laid them out: the objects,
// their components and the values that the scripts read. Materials and sprites are blank
// placeholders. The play plane lies at z = Z; the play area runs from x = -4 to 17, y = -4.5 to 2.5.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Root objects sit at this depth and children at local z 0, so everything shares one plane.
    /// The engine's overlap test compares z as well, so a collider off this plane would touch
    /// nothing.
    /// </summary>
    const float Z = 10.61f;

    public static void Register()
    {
        Engine.scenes[0] = MainMenuScene;
        Engine.scenes[1] = Game;
        // Scene 2 holds nothing but a Recycle object.
        Engine.scenes[2] = () => new GameObject("Recycle").AddComponent<Recycle>();
    }

    /// <summary>
    /// Position is relative to the parent, so a child's x and y are offsets from it, and only a
    /// root gets z = Z.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set before the position so that localPosition is measured from it.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, parent == null ? Z : 0);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Kept out of the scene for Instantiate to copy, at the origin.</summary>
    static GameObject Prefab(GameObject go)
    {
        // Reset to the origin, then Engine.Prefab takes it and all its children out of the scene's
        // object list.
        go.transform.localPosition = Vector3.zero;
        return Engine.Prefab(go);
    }

    /// <summary>
    /// A trigger by default. The walls pass false to be solid, the only kind that the engine's
    /// Blocked test stops a mover at. A depth of 1 gives every box the same z extent.
    /// </summary>
    static BoxCollider Box(GameObject go, float width, float height, bool trigger = true)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    static SpriteRenderer Sprite(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.material = new Material();
        renderer.sprite = new Sprite();
        return renderer;
    }

    /// <summary>A private [SerializeField] field, as the editor sets it.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField with NonPublic does not return private fields declared by a base class, so the
        // loop climbs the base types until one declares the field.
        System.Type type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic) == null) type = type.BaseType;
        type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void MainMenuScene()
    {
        // Only the loading screen, its slider and its progress label are handed to the menu; the
        // other labels start empty.
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        GameObject canvas = Make("Canvas");
        Label("HighScore", Make("Score", canvas));
        Label("Text", Make("EnemiesKilled", canvas));
        // The nesting gives the path Canvas/BestAchievement/Headings/Wave/Text.
        Label("Text", Make("Wave", Make("Headings", Make("BestAchievement", canvas))));
        menu.LoadingScreen = Make("LoadingScreen", canvas);
        menu.slider = Make("Slider", menu.LoadingScreen).AddComponent<Slider>();
        menu.ProgressText = Label("Progress", menu.LoadingScreen);
        // Deactivated during the build, so Load wakes neither the screen nor its children until it
        // is shown.
        menu.LoadingScreen.SetActive(false);
    }

    static void Game()
    {
        // One hit-flash material and one default material, shared by every enemy and by the ship.
        var white = new Material();
        var normal = new Material();

        // Prefabs.
        GameObject bullet = Make("LaserBullet");
        bullet.AddComponent<Projectile>();
        Box(bullet, 0.3f, 0.1f);
        bullet.AddComponent<Rigidbody>();
        GameObject rocket = Make("Rocket");
        rocket.AddComponent<ProjectileRocket>();
        Box(rocket, 0.4f, 0.2f);
        rocket.AddComponent<Rigidbody>();
        GameObject orb = Make("PowerBoost1");
        PowerBoostBullet1 boostBullet = orb.AddComponent<PowerBoostBullet1>();
        boostBullet.Sprite = Make("Sprite", orb);
        Sprite(boostBullet.Sprite);
        Box(orb, 1, 1);
        orb.AddComponent<Rigidbody>();
        GameObject superBoost = Make("SuperBoostWeapon");
        superBoost.AddComponent<SuperBoostProjectile>();
        Box(superBoost, 1, 1);
        // The enemy shots carry the EnemyProjectile tag; the ship's bullet and rocket keep
        // "Untagged".
        GameObject enemyShot = Make("EnemyProjectile", tag: "EnemyProjectile");
        EnemyProjectile enemyProjectile = enemyShot.AddComponent<EnemyProjectile>();
        Box(enemyShot, 0.4f, 0.4f);
        GameObject miniShot = Make("ProjectileEnemyMini", tag: "EnemyProjectile");
        ProjectileEnemyMini miniProjectile = miniShot.AddComponent<ProjectileEnemyMini>();
        Box(miniShot, 0.2f, 0.2f);
        miniShot.AddComponent<Rigidbody>();
        // Explosions, the power orb, the points text and the crystal exist here only as originals
        // to copy.
        Explosion2D explosion = Make("Explosion2D").AddComponent<Explosion2D>();
        BigExplosion2D bigExplosion = Make("BigExplosion2D").AddComponent<BigExplosion2D>();
        PowerOrb powerOrb = Make("PowerOrb").AddComponent<PowerOrb>();
        powerOrb.Mesh = Make("Mesh", powerOrb.gameObject);
        Sprite(powerOrb.Mesh);
        Box(powerOrb.gameObject, 0.4f, 0.4f);
        PointsScript points = Make("PointsText").AddComponent<PointsScript>();
        points.TextObject = Make("Text", points.gameObject);
        points.TextObject.AddComponent<TextMesh>();
        OrbWeaponRed crystal = Make("WeaponCrystal").AddComponent<OrbWeaponRed>();
        Sprite(crystal.gameObject);
        Box(crystal.gameObject, 0.6f, 0.6f);
        crystal.gameObject.AddComponent<Rigidbody>();
        crystal.RedWeaponCrystal = new Sprite();
        crystal.BlueWeaponCrystal = new Sprite();
        crystal.PurpleWeaponCrystal = new Sprite();
        GameObject boostComplete = Make("PowerBoostComplete");

        // Each enemy is a root tagged "Enemy1" with a trigger box, a Rigidbody, a sprite child
        // Mesh, a HealthBar image 0.2 above its top edge and a Muzzle on its left edge, and it
        // becomes a prefab at once. For the 1 by 0.6 fighter, the bar sits at y 0.5 and the muzzle
        // at x -0.5.
        GameObject Enemy<T>(string name, float width, float height, out T script) where T : MonoBehaviour, new()
        {
            GameObject root = Make(name, tag: "Enemy1");
            script = root.AddComponent<T>();
            Box(root, width, height);
            root.AddComponent<Rigidbody>();
            Sprite(Make("Mesh", root));
            Make("HealthBar", root, 0, height / 2 + 0.2f).AddComponent<Image>();
            Make("Muzzle", root, -width / 2);
            return Prefab(root);
        }
        // The fighter and the cruiser both shoot the mini projectile. Find works because the Enemy
        // helper gave the children these names.
        GameObject fighter = Enemy("Enemy", 1, 0.6f, out Enemy enemy);
        enemy.NewEnemyProjectile = miniProjectile;
        enemy.Muzzle = fighter.transform.Find("Muzzle").gameObject;
        enemy.Mesh = fighter.transform.Find("Mesh").gameObject;
        enemy.HealthBarObject = fighter.transform.Find("HealthBar").gameObject;
        (enemy.WhiteHit, enemy.SpriteDefault, enemy.NewPowerOrb, enemy.Explosion2, enemy.NewPointsText) = (white, normal, powerOrb, explosion, points);
        GameObject cruiser = Enemy("Enemy2", 1.4f, 0.8f, out Enemy2 enemy2);
        enemy2.NewEnemyProjectile = miniProjectile;
        enemy2.Muzzle = cruiser.transform.Find("Muzzle").gameObject;
        enemy2.Mesh = cruiser.transform.Find("Mesh").gameObject;
        enemy2.HealthBarObject = cruiser.transform.Find("HealthBar").gameObject;
        (enemy2.WhiteHit, enemy2.SpriteDefault, enemy2.NewPowerOrb, enemy2.Explosion2, enemy2.NewPointsText) = (white, normal, powerOrb, explosion, points);
        // The kamikaze is given no projectile and no muzzle.
        GameObject kamikazi = Enemy("EnemySmallRed", 0.8f, 0.5f, out EnemySmallRed smallRed);
        smallRed.Mesh = kamikazi.transform.Find("Mesh").gameObject;
        smallRed.HealthBarObject = kamikazi.transform.Find("HealthBar").gameObject;
        (smallRed.WhiteHit, smallRed.SpriteDefault, smallRed.NewPowerOrb, smallRed.Explosion2, smallRed.NewPointsText) = (white, normal, powerOrb, explosion, points);
        GameObject sentry = Enemy("EnemyMiniRed", 0.5f, 0.5f, out EnemyMiniRed miniRed);
        // The sentry's This points at its own prefab root. It gets no Mesh, health bar, hit
        // material or default material.
        miniRed.This = sentry;
        miniRed.EnemyMiniMuzzleObject = sentry.transform.Find("Muzzle").gameObject;
        // Its muzzle moves from the left edge to 0.4 above its centre, 0.15 past the top of its
        // 0.5-high box.
        miniRed.EnemyMiniMuzzleObject.transform.localPosition = new Vector3(0, 0.4f, 0);
        (miniRed.NewProjectileEnemyMini, miniRed.NewPowerOrb, miniRed.Explosion2, miniRed.NewPointsText) = (miniProjectile, powerOrb, explosion, points);
        // The 3 by 2 destroyer uses the big explosion and gets no power orb.
        GameObject destroyer = Enemy("BigEnemy", 3, 2, out BigEnemy boss);
        boss.Mesh = destroyer.transform.Find("Mesh").gameObject;
        boss.HealthBarObject = destroyer.transform.Find("HealthBar").gameObject;
        (boss.WhiteHit, boss.SpriteDefault, boss.BigExplosion, boss.NewPointsText) = (white, normal, bigExplosion, points);
        // The shooting script sits on the prefab root next to BigEnemy and holds both kinds of
        // projectile.
        BigEnemyShoot bossGuns = destroyer.AddComponent<BigEnemyShoot>();
        (bossGuns.EnemyProjectile, bossGuns.EnemyProjectileMini) = (enemyProjectile, miniProjectile);
        // The box's left edge is at x -1.5, so the middle muzzle sits 0.1 beyond it. The top and
        // bottom muzzles sit 0.3 inside it, at y ±0.8, within the half-height of 1.
        Make("EnemyBigMiddleMuzzle", destroyer, -1.6f);
        Make("EnemyBigTopMuzzle", destroyer, -1.2f, 0.8f);
        Make("EnemyBigBottomMuzzle", destroyer, -1.2f, -0.8f);
        // The enemy prefabs are already out of the scene; this takes out the rest, at the origin.
        foreach (GameObject prefab in new[] { bullet, rocket, orb, superBoost, enemyShot, miniShot, explosion.gameObject,
            bigExplosion.gameObject, powerOrb.gameObject, points.gameObject, crystal.gameObject, boostComplete })
            Prefab(prefab);

        // The ship.
        GameObject ship = Make("Ship", y: -1, tag: "Player");
        Controls controls = ship.AddComponent<Controls>();
        ship.AddComponent<CharacterController>();
        // A separate 0.8 by 0.5 trigger child tagged RocketCollider, since the ship's root has no
        // box of its own.
        Box(Make("RocketCollider", ship, tag: "RocketCollider"), 0.8f, 0.5f);
        Sprite(Make("SpaceShip", ship));
        GameObject weapon = Make("JetRifle", ship);
        controls.JetRifle = weapon.AddComponent<JetRifle>();
        controls.JetRifle.PowerBoostComplete = boostComplete;
        controls.JetRifle.SuperBoost = superBoost;
        // These three fields are private, so they are set by reflection, as the editor would set
        // them.
        Set(controls.JetRifle, "projectile", bullet.GetComponent<Projectile>());
        Set(controls.JetRifle, "projectile_rocket", rocket.GetComponent<ProjectileRocket>());
        Set(controls.JetRifle, "power_boost_bullet1", boostBullet);
        // Five muzzles: the front one, two forward ones at y ±0.15, and two further back at y
        // ±0.3. The two back ones add opposite 20-degree turns about x to the 90-degree yaw.
        foreach ((string name, float x, float y, float turn) in new[] { ("Muzzle", 0.6f, 0f, 0f), ("Muzzle2", 0.3f, 0.3f, -20f),
            ("Muzzle3", 0.3f, -0.3f, 20f), ("Muzzle4", 0.5f, 0.15f, 0f), ("Muzzle5", 0.5f, -0.15f, 0f) })
            Make(name, weapon, x, y).transform.localRotation = Quaternion.Euler(turn, 90, 0);
        controls.Laser = Make("Laser", ship);
        controls.Laser.AddComponent<LineRenderer>();
        controls.Laser.AddComponent<Laser>();
        // The 16-wide box centred 8.5 ahead spans from 0.5 to 16.5 in front of the ship, at the
        // ship's height.
        controls.LaserColObject = Make("LaserCollider", ship, 8.5f);
        Box(controls.LaserColObject, 16, 0.3f);

        // Sounds.
        foreach (string sound in new[] { "Boosting", "BoostBlaster", "BoostingEarlyRelease", "GunFire", "EnemyExplosion", "Enemy2Explosion", "PowerUp" })
            Make(sound).AddComponent<AudioSource>();
        controls.Trance = Make("Trance").AddComponent<AudioSource>();

        // The HUD.
        GameObject canvas = Make("Canvas");
        GameObject waveReady = Make("WaveReady", canvas);
        Label("WaveNumber", waveReady);
        Label("Attack", waveReady, "ATTACK!");
        // The score label also carries the ScoringSystem script.
        Label("Score", canvas).gameObject.AddComponent<ScoringSystem>();
        controls.WaveNumberUI = Label("Wave", canvas);
        controls.EnemiesCountUI = Label("Enemies", canvas);
        controls.BombText = Label("Bombs", canvas);
        controls.BlueOrbText = Label("BlueReserve", canvas);
        controls.PurpleOrbText = Label("PurpleReserve", canvas);
        controls.RedOrbText = Label("RedReserve", canvas);
        controls.SuperBoostText = Label("SuperBoost", canvas);
        controls.TheBoostDisplay = Label("Boost", canvas).gameObject;
        controls.HealthWarning = Label("HealthWarning", canvas, "WARNING: LOW HEALTH").gameObject;
        controls.BombQuad = Make("BombQuad", canvas);
        controls.BombQuad.AddComponent<Image>();
        // The bomb overlay starts hidden.
        controls.BombQuad.SetActive(false);
        controls.Shop = Make("Shop", canvas);
        controls.Shop.AddComponent<CanvasRenderer>();
        controls.ShopCountdownText = Label("Countdown", controls.Shop);
        HealthBar health = Make("HealthBar", canvas).AddComponent<HealthBar>();
        health.CurrentHealthBarObject = Make("Bar", health.gameObject);
        health.CurrentHealthBarImage = health.CurrentHealthBarObject.AddComponent<Image>();
        health.HealthTextObject = Label("Text", health.gameObject).gameObject;
        PowerBoostBar boostBar = Make("BoostBar", canvas).AddComponent<PowerBoostBar>();
        boostBar.CurrentBoostBarObject = Make("Boost", boostBar.gameObject);
        boostBar.CurrentBoostBarImage = boostBar.CurrentBoostBarObject.AddComponent<Image>();
        boostBar.BoostReservesObject = Make("Reserves", boostBar.gameObject);
        boostBar.BoostReservesObject.AddComponent<Image>();
        GameObject meter = Make("UpgradeMeter", canvas);
        meter.AddComponent<WeaponUpgradeMeter>();
        // The meter's five foreground images start disabled, so "show" lists none of them until a
        // script enables some.
        for (int i = 1; i <= 5; i++) Make("Foreground" + i, meter).AddComponent<Image>().enabled = false;

        // The game-over panel, shown on death.
        GameObject gameOver = Make("GameOver", canvas);
        controls.NewGameOverUI = gameOver.AddComponent<GameOverUI>();
        gameOver.AddComponent<ScoreLoad>().HighScoreDisplay = Label("HighScore", gameOver).gameObject;
        gameOver.AddComponent<ScoreSave>();
        gameOver.AddComponent<DeathScript>();
        gameOver.AddComponent<FlyOrQuit>();
        controls.NewGameOverUI.NewGameOverObject = Label("Title", gameOver, "GAME OVER").gameObject;
        controls.NewGameOverUI.WavesSurvived = Label("WavesSurvived", gameOver);
        // There is a row for each enemy kind plus Total, each row with Killed and Total labels.
        // Only the enemy rows also get Points.
        foreach (string row in new[] { "Fighter", "Sentry", "Kamikazi", "Cruiser", "Destroyer", "Total" })
        {
            GameObject line = Make(row, gameOver);
            Label("Killed", line);
            if (row != "Total") Label("Points", line);
            Label("Total", line);
        }
        // Hidden at the end of the build, so Load wakes none of the panel's scripts; they wake
        // when the panel is shown.
        gameOver.SetActive(false);

        // The enemies' spawn points at the right edge, the boss's right of x = 12.
        EnemySpawn spawn = Make("EnemySpawn").AddComponent<EnemySpawn>();
        (spawn.NewEnemy, spawn.NewEnemySmallRed, spawn.NewEnemyMiniRed, spawn.NewBigEnemy) = (enemy, smallRed, miniRed, boss);
        // NewEnemy2 is private, so it goes through Set like the rifle's fields.
        Set(spawn, "NewEnemy2", enemy2);
        // The spawn points hang from the spawner, which sits at the origin, so their x and y are
        // play-plane coordinates.
        Make("EnemySpawnPoint", spawn.gameObject, 16, 1);
        // With the first point at y 1, the loop puts EnemySpawnPoint2 to EnemySpawnPoint5 at y 0,
        // -1, -2 and -3, all at x 16, just inside the right wall.
        for (int i = 2; i <= 5; i++) Make("EnemySpawnPoint" + i, spawn.gameObject, 16, 2 - i);
        Make("BigEnemySpawnPoint", spawn.gameObject, 16, -1);
        controls.NewEnemySpawn = spawn;
        (controls.WeaponCrystal, controls.WhiteHit, controls.SpriteDefault, controls.NewExplosion2D) = (crystal.gameObject, white, normal, explosion);

        // The level: background, walls, and the pickups placed so that they reach the ship.
        GameObject background = Make("Background");
        background.AddComponent<MeshRenderer>().materials = new[] { new Material() };
        background.AddComponent<ScrollUV>();
        // Solid boxes 1 thick whose inner faces bound the play area. The 22-wide ceiling, centred
        // at x 6.5, spans x -4.5 to 17.5 and has its lower face at y 2.5. The ground's upper face
        // is at y -4.5, and the side walls' inner faces are at x -4 and x 17.
        Box(Make("Ceiling", x: 6.5f, y: 3), 22, 1, false);
        Box(Make("Ground", x: 6.5f, y: -5), 22, 1, false);
        Box(Make("LeftWall", x: -4.5f), 1, 10, false);
        Box(Make("RightWall", x: 17.5f), 1, 10, false);
        // Each pickup is a root on the play plane with a sprite, a 0.5 trigger box, a Rigidbody
        // and the given script, which it returns.
        T Pickup<T>(string name, float x, float y) where T : MonoBehaviour, new()
        {
            GameObject pickup = Make(name, null, x, y);
            Sprite(pickup);
            Box(pickup, 0.5f, 0.5f);
            pickup.AddComponent<Rigidbody>();
            return pickup.AddComponent<T>();
        }
        // Blue lies near the ground and purple near the top-left corner. The missile orb and
        // PowerCollect lie at the ship's starting height, y -1.
        Pickup<OrbWeaponBlue>("OrbWeaponBlue", 3, -4);
        Pickup<OrbWeaponPurple>("OrbWeaponPurple", -3, 2);
        Pickup<OrbMissile>("OrbMissile", 4, -1);
        Pickup<PowerCollect>("PowerCollect", 2, -1);
    }
}
