// The start's scenes, built in code with the plain stand-in for the Unity engine in stubs/: what
// the engine's scene files and Inspector would hold. There is no art; each object is a named box.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects; Engine.Load clears the old scene before calling it, and each
/// behaviour's Start runs later, in the first frame.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The build settings: 0 the main menu, 1 and 2 the levels, then the scenes loaded by name.
    /// </summary>
    public static void Register()
    {
        // Clearing first keeps the indices right if Register runs again: MainMenu 0, Level1 1,
        // Level2 2, Instructions 3, GameOver 4, GameWon 5.
        Engine.buildList.Clear();
        // The menu scenes differ only in the object's name, so every public MenuButtons method can
        // be clicked in each of them.
        Engine.buildList.Add(("MainMenu", () => Menu("MainMenu")));
        Engine.buildList.Add(("Level1", Level1));
        Engine.buildList.Add(("Level2", Level2));
        Engine.buildList.Add(("Instructions", () => Menu("Instructions")));
        Engine.buildList.Add(("GameOver", () => Menu("GameOver")));
        Engine.buildList.Add(("GameWon", () => Menu("GameWon")));
    }

    static void Menu(string name)
    {
        new GameObject(name).AddComponent<MenuButtons>();
    }

    /// <summary>
    /// Walking right meets each part in turn.
    /// </summary>
    static void Level1()
    {
        // The call order becomes the order of Engine.objects, and that is the order in which
        // behaviours get Start and their per-frame messages.
        Ground();
        Player();
        MainCamera(68);
        // A block's centre sits at half its height: Spikes, 0.3 high, is centred at y 0.15, so it
        // rests on the ground's top at y 0.
        Block("Spikes", 4, 1, 0.3f);
        // Pickups are solid boxes without a body, so the physics pushes the player out of them,
        // and they are met through OnCollisionEnter2D rather than a trigger.
        Block("Health", 16, 0.5f, 0.5f);
        Block("FirePower", 19, 0.5f, 0.5f);
        Block("StonePower", 22, 0.5f, 0.5f);
        // Gravity 0 keeps the dragon at y 1 unless its own script moves it.
        Chaser("Dragon", 32, 1, 6);
        Leaper(45);
        Mushroom(60, 0.5f);
        Block("EOF", 72, 1, 4);
    }

    static void Level2()
    {
        Ground();
        // SOF stands behind the player's start at x 0.
        Block("SOF", -6, 1, 4);
        Player();
        MainCamera(40);
        Boss(20);
        Block("PrincessDoor", 36, 1, 4);
        Princess(42);
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x and y are offsets from the parent scaled by
        // its scale; with no parent they are world coordinates.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The box is centred on the object; a trigger is never pushed apart and only raises
    /// OnTriggerEnter2D.
    /// </summary>
    static Collider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject go, float gravity)
    {
        var rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = gravity;
        return rb;
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        var sound = go.AddComponent<AudioSource>();
        sound.clip = clip;
        return sound;
    }

    /// <summary>
    /// Sets a field as the Inspector does, private [SerializeField] ones too.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static void Ground()
    {
        // Centred at (40, -0.5) with width 100 and height 1, the ground spans x -10 to 90 and its
        // top is y 0.
        Box(Obj("Ground", 40, -0.5f, null, "Ground"), 100, 1);
    }

    /// <summary>
    /// A solid box standing on the ground, tagged with its name.
    /// </summary>
    static void Block(string tag, float x, float width, float height)
    {
        Box(Obj(tag, x, height / 2, null, tag), width, height);
    }

    static void MainCamera(float xMax)
    {
        var go = Obj("Camera", 0, 2, null, "MainCamera");
        // Obj always sets z to 0, so the camera's z of -10 is written here.
        go.transform.localPosition = new Vector3(0, 2, -10);
        go.AddComponent<Camera>();
        var follow = go.AddComponent<MiscariCamera>();
        follow.xMax = xMax;
        follow.yMin = 2;
        follow.yMax = 6;
    }

    /// <summary>
    /// A health bar child: a slider whose fill is an image.
    /// </summary>
    public static T Bar<T>(GameObject owner) where T : Component, new()
    {
        // The bar lies at its owner's origin; the "Offset" field set below is left for the bar
        // script to apply.
        var bar = Obj("HealthBar", 0, 0, owner);
        var slider = Obj("Slider", 0, 0, bar).AddComponent<Slider>();
        slider.fillRect = Obj("Fill", 0, 0, slider.gameObject).transform;
        slider.fillRect.gameObject.AddComponent<Image>();
        T healthbar = bar.AddComponent<T>();
        // Each name must be a field of T; GetField gives null otherwise and SetValue then throws.
        Set(healthbar, "Slider", slider);
        Set(healthbar, "high", new Color(0, 1, 0));
        Set(healthbar, "low", new Color(1, 0, 0));
        Set(healthbar, "Offset", new Vector3(0, 1.2f, 0));
        return healthbar;
    }

    /// <summary>
    /// A flying shot: a trigger box with a body that gravity leaves alone.
    /// </summary>
    static GameObject Shot<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        var go = Obj(name, 0, 0, null, tag);
        Box(go, 0.3f, 0.3f, true);
        // The shot's body has gravity 0 and is handed to the component's "rb" field.
        Set(go.AddComponent<T>(), "rb", Body(go, 0));
        return go;
    }

    static void Player()
    {
        // Centred at y 0.5 with height 1, the player stands on the ground.
        var go = Obj("Player", 0, 0.5f, null, "Player");
        Box(go, 0.8f, 1);
        var move = go.AddComponent<Player_Movement>();
        var hp = go.AddComponent<PlayerHP>();
        move.anim = go.AddComponent<Animator>();
        // rb and tr are private serialized fields, hence Set.
        Set(move, "rb", Body(go, 1));
        Set(move, "tr", go.AddComponent<TrailRenderer>());
        move.candash = true;
        move.dashingTime = 0.2f;
        move.dashingPower = 24;
        move.life = Sound(go, "life");
        move.PowerSwitch = Obj("PowerSwitch", 0, 1.5f, go).transform;
        // Engine.Prefab takes the indicators out of the scene, so they exist only as clones.
        move.WpPrefab = Engine.Prefab(Obj("WaterIndicator", 0, 0, null, "WpSwitch")).transform;
        move.FpPrefab = Engine.Prefab(Obj("FireIndicator", 0, 0, null, "FpSwitch")).transform;
        move.SPprefab = Engine.Prefab(Obj("StoneIndicator", 0, 0, null, "SpSwitch")).transform;
        // A child 0.8 ahead; its offset scales with the player's scale, so it flips with the
        // player.
        move.firingPoint = Obj("FiringPoint", 0.8f, 0, go).transform;
        move.WpBulletPrefab = Engine.Prefab(Shot<Bullet_Script>("WaterBullet", "WaterBullet"));
        move.FpBulletPrefab = Engine.Prefab(Shot<FireBreath_Script>("FireBreath", "FireBullet"));
        move.SpBulletPrefab = Engine.Prefab(Shot<Stone_Bullet>("StoneBullet", "StoneBullet"));
        // The pause menu is built with the player, so the levels have one and the menus don't; it
        // is its own pmenu, and the movement holds the same object.
        var pause = Obj("PauseMenu", 0, 0).AddComponent<PauseMenu>();
        pause.pmenu = move.pmenu = pause.gameObject;
        hp.player = move;
        hp.healthbar = Bar<PlayerHealthBar>(go);
        hp.playerdamage = Sound(go, "damage");
    }

    /// <summary>
    /// An enemy body with EnemyHP, its health bar, death sound and Animator.
    /// </summary>
    static GameObject Enemy(string name, string tag, float x, float y, float width, float height, float gravity, float maxHP)
    {
        var go = Obj(name, x, y, null, tag);
        Box(go, width, height);
        go.AddComponent<Animator>();
        var hp = go.AddComponent<EnemyHP>();
        hp.MaxHP = maxHP;
        // Gravity 0 makes a flyer and 1 a walker.
        hp.rb = Body(go, gravity);
        hp.aud = Sound(go, "death");
        hp.healthbar = Bar<EnemyHealthbar>(go);
        return go;
    }

    static GameObject Chaser(string name, float x, float y, float vision)
    {
        // Dragons and birds alike are tagged "Dragon", 0.8 square, with no gravity and MaxHP 5000.
        var go = Enemy(name, "Dragon", x, y, 0.8f, 0.8f, 0, 5000);
        var chase = go.AddComponent<EnemyMovement>();
        chase.speed = 3;
        chase.vision = vision;
        return go;
    }

    static void Leaper(float x)
    {
        var go = Enemy("Samurai", "Untagged", x, 0.5f, 0.8f, 1, 1, 5000);
        var walk = go.AddComponent<EnemyWalk>();
        // EnemyWalk uses the body Enemy already added, not a second one.
        Set(walk, "rb", go.GetComponent<Rigidbody2D>());
        Set(walk, "JumpPower", 6);
        Set(walk, "jumpdistance", 3);
        walk.vision = 5;
        walk.Jmp = Sound(go, "jump");
        // The samurai's firing point lies 0.8 to its left, the way it shoots.
        walk.firingPoint = Obj("FiringPoint", -0.8f, 0, go).transform;
        walk.bulletPrefab = Engine.Prefab(Shot<SamuraiBullet>("SamuraiBullet"));
    }

    static GameObject Mushroom(float x, float y)
    {
        var go = Enemy("Mushroom", "Mushroom", x, y, 0.8f, 1, 1, 5000);
        var spit = go.AddComponent<BombShoot>();
        spit.anim = go.GetComponent<Animator>();
        spit.spit = Sound(go, "spit");
        spit.vision = 8;
        spit.firingPoint = Obj("FiringPoint", 0, 1, go).transform;
        // Poison is built in the scene and only becomes a prefab below; its trigger box is 1.5
        // wide and 0.2 high.
        var poison = Obj("Poison", 0, 0);
        Box(poison, 1.5f, 0.2f, true);
        poison.AddComponent<PoisonDamage>().splash = Sound(poison, "splash");
        var bomb = Shot<BombProjectile>("Bomb");
        bomb.AddComponent<SpriteRenderer>();
        var projectile = bomb.GetComponent<BombProjectile>();
        projectile.maxDistance = 4;
        projectile.poisonprefab = Engine.Prefab(poison);
        // As a child of the bomb, PoisonPoint is cloned with each bomb, and Instantiate points the
        // copy's firingpoint at the copy's own child.
        projectile.firingpoint = Obj("PoisonPoint", 0, -0.1f, bomb);
        // Made a prefab only after its children exist, so Prefab removes the whole bomb tree from
        // the scene.
        spit.bulletPrefab = Engine.Prefab(bomb);
        return go;
    }

    static void Boss(float x)
    {
        // 3 high and centred at y 1.5, the boss rests on the ground.
        var go = Enemy("Boss", "Boss", x, 1.5f, 2, 3, 1, 100000);
        var boss = go.AddComponent<BossShoot>();
        boss.anim = go.GetComponent<Animator>();
        boss.rb = go.GetComponent<Rigidbody2D>();
        boss.fire = Sound(go, "fire");
        boss.laugh = Sound(go, "laugh");
        // Shares the AudioSource that EnemyHP plays on death.
        boss.death = go.GetComponent<EnemyHP>().aud;
        boss.bulletPrefab = Engine.Prefab(Shot<BossBullet>("BossBullet"));
        boss.FiringPoint1 = Obj("FiringPoint1", -1.5f, -1, go).transform;
        boss.FiringPoint2 = Obj("FiringPoint2", -1.5f, 0.3f, go).transform;
        boss.SpawnPoint1 = Obj("SpawnPoint1", 3, -1, go).transform;
        boss.SpawnPoint2 = Obj("SpawnPoint2", 4, 1.5f, go).transform;
        // The mushroom and the bird are first built as full enemies with bars and firing points,
        // then taken out of the scene together, so they appear only when cloned at the spawn
        // points.
        boss.MushroomPrefab = Engine.Prefab(Mushroom(0, 0)).transform;
        boss.BirdPrefab = Engine.Prefab(Chaser("Bird", 0, 0, 30)).transform;
    }

    static void Princess(float x)
    {
        var go = Obj("Princess", x, 0.5f, null, "Princess");
        Box(go, 0.8f, 1);
        // The princess stands at x 42, past the door at 36.
        var princess = go.AddComponent<PrincessMovement>();
        princess.rb = Body(go, 1);
        princess.anim = go.AddComponent<Animator>();
        princess.bighearthpf = Engine.Prefab(Obj("BigHeart", 0, 0));
    }
}
