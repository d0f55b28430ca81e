// The start: the game's scenes, built in code in build order with the values a level designer would
// set in the editor. Each root object is built inactive and woken once its fields are set.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by hand in build order and exposes the Level's Simon blocks for the status
/// line.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The root objects of the scene being built, each held inactive until Wake. Children are left
    /// out because they stay inactive in the hierarchy through their root. Wake empties the list,
    /// so each scene builder must end with Wake or its roots are never activated.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>The Level's Simon blocks, for the start's status line.</summary>
    public static readonly List<BlockController> blocks = new List<BlockController>();

    /// <summary>
    /// The order of these calls sets the build indices: Menu 0, CharacterSelect 1, Level 2,
    /// PartyScene 3, so Program's LoadScene(0) opens the Menu. Engine runs a builder at the end of
    /// the frame in which its load was asked for, after killing the old scene's roots. A load by
    /// name that matches none of these names finds index -1, and that load never happens.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        // CharacterSelect is the smallest scene: two root objects, then Wake.
        Engine.AddScene("CharacterSelect", () => { Obj("SelectCharacter").AddComponent<SelectCharacter>(); Obj("ExitGame").AddComponent<ExitGame>(); Wake(); });
        Engine.AddScene("Level", Level);
        Engine.AddScene("PartyScene", Party);
    }

    /// <summary>
    /// Positions are local, so a child's x, y and z are offsets from its parent. For example,
    /// MainCamera under CameraTarget (y 1.5 under Player) sits 1.5 up and 4 behind the player. Only
    /// parentless objects are made inactive and recorded for Wake.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent == null) { g.SetActive(false); roots.Add(g); }
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static void Wake()
    {
        foreach (var g in roots) g.SetActive(true);
        roots.Clear();
    }

    /// <summary>
    /// The collider is added before the script, so Engine's contact messages can hand it to the
    /// other side. Engine passes GetComponent&lt;Collider&gt;() of each object, which would be null
    /// without it.
    /// </summary>
    static T Trigger<T>(GameObject g) where T : Component
    {
        g.AddComponent<BoxCollider>().isTrigger = true;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// A prefab is never added to roots and never woken, and Engine.Prefab takes it out of the
    /// running objects. Copies of it then live for lifetime seconds through DestroyOverTime. A
    /// lifetime of 0 adds no DestroyOverTime, as for Projectile.
    /// </summary>
    static GameObject Prefab(string name, float lifetime)
    {
        var g = new GameObject(name);
        Engine.Prefab(g);
        if (lifetime > 0) g.AddComponent<DestroyOverTime>().lifetime = lifetime;
        return g;
    }

    static Dialogue Talk(string name, params string[] sentences) => new Dialogue { name = name, sentences = sentences };

    /// <summary>
    /// Reaches fields the scripts do not make public. GetField returns null for a name that does
    /// not exist, so a misspelled field makes SetValue throw a NullReferenceException during the
    /// build.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    static void Menu()
    {
        // Only the Menu builds GameData and AudioManager. Level and Party build neither, so there
        // they exist only if kept across the load, because Engine spares kept roots when it tears
        // a scene down.
        Obj("GameData", tag: "GameData").AddComponent<GameData>();
        var sounds = new List<Sound>();
        // Three tracks with clip lengths of 4, 5 and 6 seconds. An AudioSource playing one reports
        // isPlaying for that many seconds of game time.
        foreach (var (track, length) in new[] { ("Theme", 4f), ("Forest", 5f), ("Party", 6f) })
            sounds.Add(new Sound { name = track, clip = new AudioClip(track, length), volume = 0.5f, pitch = 1f });
        Obj("AudioManager").AddComponent<AudioManager>().sounds = sounds.ToArray();
        Obj("StartScript").AddComponent<StartScript>();
        var volume = Obj("VolumeSlider");
        // The Slider sits on the same object as the script, so Program's slide command on
        // VolumeSlider changes the value this script holds.
        volume.AddComponent<VolumeSlider>().volumeSlider = volume.AddComponent<Slider>();
        Obj("ExitGame").AddComponent<ExitGame>();
        Wake();
    }

    /// <summary>
    /// Every bar is a Slider plus a child "&lt;name&gt;Fill" Image, colored by a gradient from red
    /// at 0 to green at 1. Evaluated at 0.5, that gradient gives (0.5, 0.5, 0).
    /// </summary>
    static T Bar<T>(string name) where T : Component
    {
        var g = Obj(name);
        var bar = g.AddComponent<T>();
        Set(bar, "slider", g.AddComponent<Slider>());
        Set(bar, "fill", Obj(name + "Fill", g).AddComponent<Image>());
        Set(bar, "gradient", new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } });
        return bar;
    }

    /// <summary>The player's rig, its UI and the floor, in every playing scene.</summary>
    static PlayerControler Player()
    {
        Obj("ManageScene").AddComponent<ManageScene>();
        Obj("ExitGame").AddComponent<ExitGame>();
        Obj("EnableCharacter").AddComponent<EnableCharacter>();
        // A 40 by 40 box, 1 thick, centred 0.5 below the origin, so its top face is at y 0.
        Obj("Ground", y: -0.5f).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        // Program finds the player by this name and uses it as the default second party of touch
        // and leave. The platform scripts check the "Player" tag.
        var player = Obj("Player", tag: "Player");
        player.AddComponent<CharacterController>();
        var control = player.AddComponent<PlayerControler>();
        var aim = player.AddComponent<PlayerAimController>();
        var melee = player.AddComponent<MeleeAttack>();
        var chara = Obj("Chara", player);
        foreach (var name in new[] { "Girl", "Boy", "Prof" }) Obj(name, chara);
        Obj("Book", player);
        var target = Obj("CameraTarget", player, y: 1.5f);
        var model = Obj("Model", player);
        var anim = model.AddComponent<Animator>();
        // The one MeleeBook object, 0.8 in front of the model and tagged "Attack", serves as both
        // melee and meleeBook.
        var book = Obj("MeleeBook", model, "Attack", z: 0.8f);
        Trigger<MeleeBook>(book);
        control.anim = anim; control.rotateSpeed = 10; control.playerModel = model; control.followTransform = target;
        control.bottle = Obj("Bottle", model, x: 0.3f, y: 1);
        // Both cameras hang off CameraTarget: the main camera 4 behind it, the aim camera 0.6 to
        // the side and 2 behind, and the reticle 2 ahead.
        aim.mainCamera = Obj("MainCamera", target, z: -4); aim.aimCamera = Obj("AimCamera", target, x: 0.6f, z: -2);
        aim.aimReticle = Obj("Reticle", target, z: 2); aim.look = target; aim.anim = anim;
        Set(aim, "firePosition", Obj("FirePosition", model, y: 1.5f).transform);
        // The projectile prefab has lifetime 0, so it gets no DestroyOverTime. Its collider,
        // Rigidbody and force of 150 are added after Engine.Prefab has already taken it out of the
        // scene.
        var projectile = Prefab("Projectile", 0);
        projectile.AddComponent<BoxCollider>();
        projectile.AddComponent<Rigidbody>();
        aim.arrowPrefab = projectile;
        projectile.AddComponent<ArrowProjectile>().force = 150;
        melee.melee = book; melee.meleeBook = book; melee.anim = anim; melee.playerModel = model;

        var health = Obj("HealthManager").AddComponent<HealthManager>();
        // Both pools are capped at 100, and the player's MeshRenderer is the renderer the health
        // manager is given.
        health.maxHealth = 100; health.maxEnergy = 100; health.thePlayer = control; health.playerRenderer = model.AddComponent<MeshRenderer>();
        health.invincibilityLength = 2; health.respawnLength = 1; health.fadeSpeed = 2; health.waitForFade = 1;
        health.deathEffect = Prefab("DeathEffect", 1);
        health.blackScreen = Obj("BlackScreen").AddComponent<Image>();
        // Alpha 0 leaves the black screen fully transparent when the scene opens.
        health.blackScreen.color = new Color(0, 0, 0, 0);
        health.healthBar = Bar<HealthBar>("HealthBar");
        health.energyBar = Bar<EnergyBar>("EnergyBar");
        // Program's status line shows this Text's contents whenever the object is active.
        Obj("GameManager").AddComponent<GameManager>().goldText = Obj("GoldText").AddComponent<Text>();
        // Program's status reads the children DialogueName and DialogueText by name, so renaming
        // either one breaks the status line.
        var panel = Obj("DialoguePanel");
        panel.AddComponent<DialogueVisibility>();
        var dialogue = Obj("DialogueManager").AddComponent<DialogueManager>();
        dialogue.nameText = Obj("DialogueName", panel).AddComponent<Text>();
        dialogue.dialogueText = Obj("DialogueText", panel).AddComponent<Text>();
        return control;
    }

    static void Level()
    {
        var player = Player();
        Obj("StartDialog").AddComponent<StartDialog>().startDialog =
            Talk("Professor", "Welcome to the academy!", "Find the two scrolls to open the last door.");
        var test = Obj("TestBar").AddComponent<TestBar>();
        test.healthBar = Bar<HealthBar>("TestHealthBar");
        test.energyBar = Bar<EnergyBar>("TestEnergyBar");

        // The enemy starts 12 units from the player's start at the origin, beyond its follow
        // distance of 8.
        var enemy = Obj("Enemy", tag: "Enemy", z: 12);
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        var follow = Trigger<FollowsPlayer>(enemy);
        follow.anim = enemy.AddComponent<Animator>(); follow.distanceToFollow = 8;
        enemy.AddComponent<EnemyBehaviour>();
        Obj("prof_book", Obj("Chara", enemy));

        // Each hit deals 20 of the player's 100 maximum health.
        Trigger<HurtPlayer>(Obj("Spikes", x: 5)).damageToGive = 20;
        // A single pickup effect prefab is shared by every pickup in the Level.
        var effect = Prefab("PickupEffect", 1);
        // Gold is worth 1 and sits at x -3; BigGold is worth 5 and sits at x -5. Both are at z 3.
        foreach (var (name, value, x) in new[] { ("Gold", 1, -3f), ("BigGold", 5, -5f) })
        {
            var gold = Trigger<GoldPickup>(Obj(name, x: x, z: 3));
            gold.value = value; gold.pickupEffect = effect;
        }
        var heal = Trigger<HealitemPickup>(Obj("HealItem", x: -3, z: -3));
        heal.value = 30; heal.pickupEffect = effect;
        // Both scrolls get the same two dialogues, and the script picks which one to show.
        foreach (var (name, x) in new[] { ("Scroll1", 8f), ("Scroll2", -8f) })
        {
            var scroll = Trigger<ScrollPickUp>(Obj(name, x: x, z: 8));
            scroll.value = 1; scroll.pickupEffect = effect;
            scroll.dialogue = Talk("Scroll", "You found the first scroll.");
            scroll.dialogue2 = Talk("Scroll", "You found the second scroll. The last door awaits.");
        }
        Trigger<InteractObject>(Obj("Item", x: 2, z: 2));
        // The crate gets a solid collider, not a trigger, so Program's bump command can report it
        // as the collider the player ran into.
        var crate = Obj("Crate", tag: "Moveable", x: 3, y: 0.5f, z: 5);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<Rigidbody>();
        // The Box carries no collider. It is reached only through the player's movableObject
        // field.
        player.movableObject = Obj("Box", x: -2, y: 0.5f, z: 5).AddComponent<MoveObject>();

        var px = Obj("PlatformX", x: 10, z: 10);
        px.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
        // With speed 2 and distance 4 it starts at x 10, turns once past x 14, and turns again
        // once back below x 10. Each leg takes about 2 seconds.
        var platformX = px.AddComponent<MovingPlatform_x_axis>();
        platformX.speed = 2; platformX.distance = 4;
        // The switch holds a reference to the platform and turns its active flag on and off.
        Trigger<ActivateLinkedObject>(Obj("PlatformSwitch", x: 8, z: 10)).linkedObject = platformX;
        var py = Obj("PlatformY", x: 10, z: -10).AddComponent<MovingPlatform_y_axis>();
        py.speed = 1; py.distance = 3;
        var pz = Obj("PlatformZ", x: -10, z: 10);
        pz.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
        var platformZ = pz.AddComponent<MovingPlatform_z_axis>();
        platformZ.speed = 2; platformZ.distance = 4;
        Obj("Conveyor", x: -15, z: 40).AddComponent<MovingGround>().speed = 5;
        var falling = Obj("FallingPlatform", x: -10, z: -10);
        falling.AddComponent<MeshRenderer>();
        var disappear = falling.AddComponent<DisappearPlatform>();
        disappear.boxCollider = falling.AddComponent<BoxCollider>();
        disappear.timeToRespawn = 3; disappear.timeToWaitForDespawn = 3;
        var plateB = Trigger<WeightTrigger>(Obj("PlateB", x: 14, z: -4));
        // PlateB is created first so it can be linked. Only PlateA gets a linkedObject, and both
        // plates share speed 1 and distance 0.5.
        var plateA = Trigger<WeightTrigger>(Obj("PlateA", x: 14, z: -2));
        plateA.speed = plateB.speed = 1; plateA.distance = plateB.distance = 0.5f; plateA.linkedObject = plateB;
        var ball = Obj("Ball", x: -18, y: 0.5f, z: -18);
        ball.AddComponent<Rigidbody>();
        Trigger<RespawnBall>(ball).forceDirection = 2;
        // The catcher is only a tagged trigger collider at the far corner from the ball.
        Obj("BallCatcher", tag: "DespawnBall", x: 18, z: -18).AddComponent<BoxCollider>().isTrigger = true;
        var chest = Obj("Chest", x: -6, z: -6);
        chest.AddComponent<Animator>();
        Trigger<ChestController>(chest);

        var simon = Obj("SimonGame", z: -20).AddComponent<SimonGame>();
        // The parts are created in this order, so GetChild(2) is Left and GetChild(3) is Right.
        // Only those two parts block movement, and reordering the array would move the colliders.
        GameObject Gate(string name, float x)
        {
            var gate = Obj(name, x: x, z: -25);
            gate.AddComponent<Animator>();
            foreach (var part in new[] { "Frame", "Arch", "Left", "Right" }) Obj(part, gate);
            gate.transform.GetChild(2).gameObject.AddComponent<BoxCollider>();
            gate.transform.GetChild(3).gameObject.AddComponent<BoxCollider>();
            return gate;
        }
        // The three Simon gates sit at x -8, 0 and 8, the same offsets as the three block grids
        // built below.
        simon.goGateA = Gate("GateA", -8); simon.goGateB = Gate("GateB", 0); simon.goGateC = Gate("GateC", 8);
        Gate("Gate", 16).AddComponent<GateController>();
        // Level is built again when the party's ExitDoor loads it. Clearing the list here keeps
        // blocks from an earlier build out of it.
        blocks.Clear();
        // The grids are 4x4, 5x5 and 6x6, 77 blocks in all. A block's column j adds to x and its
        // row i moves it back in z. For example, BlockB_12 (i 1, j 2) stands at x 2, z -23.
        foreach (var (path, size, x) in new[] { ("A", 4, -8f), ("B", 5, 0f), ("C", 6, 8f) })
        {
            // Each start block sits at z -21, one row ahead of its grid.
            var start = Obj("start" + path, x: x, z: -21);
            start.AddComponent<Animator>();
            Trigger<StartBlockController>(start);
            for (int i = 0; i < size; i++)
                for (int j = 0; j < size; j++)
                {
                    var block = Obj("Block" + path + "_" + i + j, x: x + j, z: -22 - i);
                    block.AddComponent<Animator>();
                    Obj("Base", block);
                    // Base must be created before Cube so that Cube is child 1, the child Program
                    // reads the block color from.
                    Obj("Cube", block).AddComponent<MeshRenderer>();
                    blocks.Add(Trigger<BlockController>(block));
                }
        }

        var master = Obj("Master", x: 20, z: 20);
        var last = Trigger<LastDialog>(master);
        last.anim = master.AddComponent<Animator>();
        last.dialog = Talk("Master", "You made it. Welcome, my student!");
        var door = Obj("LastDoor", x: 0, z: 18);
        var lastDoor = Trigger<LastDoorScript>(door);
        lastDoor.anim = door.AddComponent<Animator>();
        // The two door halves sit 1 to the left and 1 to the right of the door's centre.
        lastDoor.colliderToDisable = Obj("DoorLeft", door, x: -1).AddComponent<BoxCollider>();
        lastDoor.colliderToDisable2 = Obj("DoorRight", door, x: 1).AddComponent<BoxCollider>();
        lastDoor.enoughScrolls = Talk("Door", "The two scrolls glow. The door opens.");
        lastDoor.missingScrolls = Talk("Door", "You need two scrolls to open this door.");
        Trigger<DoorMat>(Obj("DoorMat", x: 15, z: 0));
        var partyDoor = Trigger<newSceneLoading>(Obj("PartyDoor", x: 15, z: 2));
        // "PartyScene" must match the name given to AddScene. The player is placed at (0, 0, -3)
        // in the new scene.
        partyDoor.sceneToLoad = "PartyScene"; partyDoor.playerStartPosition = new Vector3(0, 0, -3);
        Wake();
    }

    static void Party()
    {
        // The party reuses the full player rig and UI; the returned controller is not needed here.
        Player();
        Trigger<DrinkBeer>(Obj("Beer", x: 3));
        var light = Obj("DiscoLight", y: 4);
        light.AddComponent<Light>();
        light.AddComponent<DiscoLight>();
        var dj = Obj("DJ", z: 5);
        var trigger = Trigger<DialogueTrigger>(dj);
        trigger.dialogue = Talk("DJ", "Welcome to the party!", "Press B at the bar for a drink.");
        // DialogueStart is given the DJ's DialogueTrigger, which holds the DJ's lines.
        dj.AddComponent<DialogueStart>().trigger = trigger;
        // No playerStartPosition is set here, so that field keeps the script's own default when
        // the Level loads.
        Trigger<newSceneLoading>(Obj("ExitDoor", z: -5)).sceneToLoad = "Level";
        Wake();
    }
}
