// The scenes, built from the game's own components and wired as their fields and comments say,
// as the engine would load them from scene files (which this project does not have). Missing art
// and sound are blank placeholders named after their field.
//   0 splash (Transition1)       1 splash (Transition2, WORK)       2 title
//   3 the level                   4 the boss arena                   5 the prototype controllers
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Each layer number is also a bit position in the masks; GroundLayer 8 gives a mask of 1
    /// &lt;&lt; 8 = 256.
    /// </summary>
    public const int GroundLayer = 8, WallLayer = 9, WallJumpLayer = 10, CeilingLayer = 11, EnemyLayer = 12, PlayerLayer = 13, PatrolLayer = 14;

    /// <summary>The medium enemy's looping animations: those whose end no script waits for.</summary>
    static readonly int[] MediumLoops = { 0, 2, 4, 6, 8, 12 };

    public static void Register()
    {
        // The registration numbers are the scene numbers that Program takes as its first argument.
        Engine.RegisterScene(0, SplashOne);
        Engine.RegisterScene(1, SplashTwo);
        Engine.RegisterScene(2, Title);
        Engine.RegisterScene(3, Level);
        Engine.RegisterScene(4, BossArena);
        Engine.RegisterScene(5, Prototypes);
    }

    // ---- building blocks ----------------------------------------------------------------------

    static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Adds a component and gives its empty sound and art fields placeholders named after the field.</summary>
    static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        // Placeholders run after AddComponent, so fields the component has already filled keep
        // their values.
        Placeholders(c, 0);
        return c;
    }

    static void Placeholders(object target, int depth)
    {
        // A null public AudioClip or Texture field gets a placeholder named after the field. A
        // non-null field whose class is [Serializable] and not an engine object is walked in turn,
        // at depths 0 and 1 only, and arrays are never walked.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = f.GetValue(target);
            if (value == null && f.FieldType == typeof(AudioClip)) f.SetValue(target, new AudioClip(f.Name));
            else if (value == null && f.FieldType == typeof(Texture)) f.SetValue(target, new Texture(f.Name));
            else if (value != null && depth < 2 && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) Placeholders(value, depth + 1);
        }
    }

    static BoxCollider Box(GameObject go, float w, float h, float cx = 0, float cy = 0, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        // The box is 40 deep on z, so overlaps depend in practice on x and y.
        box.size = new Vector3(w, h, 40);
        box.center = new Vector3(cx, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A solid block whose top left corner is at (x, top).</summary>
    static GameObject Block(string name, string tag, int layer, float x, float top, float w, float h)
    {
        // The center comes from the corner. BambooGround at x = -300, top = 0, w = 500, h = 40 is
        // centred at (-50, -20), so its top surface lies at y = 0.
        GameObject go = Obj(name, x + w / 2, top - h / 2);
        go.tag = tag;
        go.layer = layer;
        go.AddComponent<Renderer>();
        Box(go, w, h);
        return go;
    }

    /// <summary>A trigger volume standing on the ground from x to x + w.</summary>
    static T Volume<T>(string name, float x, float w, float h = 60) where T : Component
    {
        // The volume's bottom sits at y = -5, just below a ground surface at 0. With h = 60 the
        // center is at 25 and the volume spans -5 to 55.
        GameObject go = Obj(name, x + w / 2, h / 2 - 5);
        go.AddComponent<Renderer>();
        Box(go, w, h, 0, 0, true);
        // The AudioSource is added before the component, so it is already present when Add<T>
        // creates that component.
        go.AddComponent<AudioSource>();
        return Add<T>(go);
    }

    static GameObject Prefab(GameObject go)
    {
        // The same object is returned, so the call can be chained where a prefab field is
        // assigned.
        Engine.MakePrefab(go);
        return go;
    }

    /// <summary>A short-lived effect that removes itself.</summary>
    static GameObject Effect(string name, bool followDaru = false, float lifeTime = 1)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Renderer>();
        go.AddComponent<ParticleEmitter>();
        // The DeathParticle settings decide how long the effect lives and whether it follows the
        // hero. For example, QuestionMark follows the hero and DeathBurst lives for 3.
        DeathParticle particle = Add<DeathParticle>(go);
        particle.followDaru = followDaru;
        particle.lifeTime = lifeTime;
        return Prefab(go);
    }

    static GameObject Camera(string name, float x, float y, float z)
    {
        GameObject go = Obj(name, x, y, z);
        // Tagged MainCamera like the engine's main camera.
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        return go;
    }

    static iTweenEvent Tween(GameObject go, string name, iTweenEvent.TweenType type, Vector3 amount, float time, string onComplete = "", string onCompleteParams = "")
    {
        iTweenEvent e = go.AddComponent<iTweenEvent>();
        e.tweenName = name;
        e.type = type;
        e.amount = amount;
        e.time = time;
        e.onComplete = onComplete;
        e.onCompleteParams = onCompleteParams;
        return e;
    }

    static SuperSprite Sprite(GameObject go, params int[] looping)
    {
        SuperSprite sprite = go.AddComponent<SuperSprite>();
        // With no looping numbers given, params passes an empty array, so no animation loops; the
        // final explosion's sprite is one such case.
        sprite.loopingAnims = looping;
        return sprite;
    }

    static GeneralActorClass.LayerMasks Masks()
    {
        // A new instance is built on each call, so no two actors share one LayerMasks object.
        GeneralActorClass.LayerMasks masks = new GeneralActorClass.LayerMasks();
        masks.groundMask = 1 << GroundLayer;
        masks.wallMask = 1 << WallLayer;
        masks.wallJumpMask = 1 << WallJumpLayer;
        masks.ceilingMask = 1 << CeilingLayer;
        masks.enemyMask = 1 << EnemyLayer;
        masks.playerMask = 1 << PlayerLayer;
        masks.patrolMask = 1 << PatrolLayer;
        return masks;
    }

    // ---- splash and title ---------------------------------------------------------------------

    static void SplashOne()
    {
        Camera("Main Camera", 0, 0, -10);
        Add<Transition1>(Obj("Splash", 0, 0));
    }

    static void SplashTwo()
    {
        Camera("Main Camera", 0, 0, -10);
        GameObject splash = Obj("Splash", 0, 0);
        Add<Transition2>(splash);
        Add<WORK>(splash);
    }

    static void Title()
    {
        GameObject camera = Camera("Main Camera", 0, 0, -10);
        // The credits and options cameras are plain empty objects, 100 to the right and 100 to the
        // left of the main camera.
        Obj("CreditsCamera", 100, 0, -10);
        Obj("OptionsCamera", -100, 0, -10);
        // The three menu entries stand 5 apart at y = -2, and the marker starts under START, one
        // unit lower.
        Obj("START", -5, -2);
        Obj("CREDITS", 0, -2);
        Obj("OPTIONS", 5, -2);
        TitleScreenCamera titleCamera = Add<TitleScreenCamera>(camera);
        TitleScreen menu = Add<TitleScreen>(Obj("TitleMenu", 0, 0));
        menu.titleCamera = titleCamera;
        GameObject marker = Obj("MenuMarker", -5, -3);
        marker.AddComponent<ParticleEmitter>();
        Add<UIparticleMover>(marker);
    }

    // ---- the level ----------------------------------------------------------------------------

    /// <summary>The hero and what he is wired to. Returns Hakumen.</summary>
    static Daru Hero(float x, float y, GameObject cameraObject)
    {
        GameObject hero = Obj("Hakumen", x, y);
        // Actor places the collider's bottom at the hero's origin. The z scale is -0.2 here, while
        // Enemy uses 0.2.
        Actor(hero, "Player", PlayerLayer, new Vector3(0.2f, 0.2f, -0.2f));
        hero.AddComponent<Renderer>();
        // The hero's looping animations are 0, 1, 3, 4, 21 and 27; the others are played through
        // once.
        SuperSprite sprite = Sprite(hero, 0, 1, 3, 4, 21, 27);
        GameObject body = Obj("Body", x, y, 0, hero);
        body.AddComponent<Renderer>();

        Daru daru = Add<Daru>(hero);
        daru.Player = sprite;
        daru.body = body.transform;
        daru.layerMasks = Masks();
        daru.acceleration = 30;
        daru.moveSpeed = 100;
        daru.gravity = 6;
        daru.jumpSpeed = 150;
        daru.slideSoundTiming = 0.5f;
        daru.chargeSoundTiming = 1;
        daru.AttackOffset = new Vector3(-10, 10, 0);
        // Each effect is a separate prefab built by Effect. QuestionMark and DeathBurst follow the
        // hero, and DeathBurst lives for 3 instead of 1.
        daru.landingParticleGenerator = Effect("LandingDust");
        daru.walkingSmokePrefab = Effect("WalkingSmoke");
        daru.particlesDaru.hitParticleCreator = Effect("HitSparks");
        daru.particlesDaru.questionParticleCreator = Effect("QuestionMark", true);
        daru.particlesDaru.deathParticleCreator = Effect("DeathBurst", true, 3);
        // The pedals prefab is built by hand because it takes PedalParticleScript instead of
        // Effect's DeathParticle, and it has no renderer.
        GameObject pedals = new GameObject("Pedals");
        pedals.AddComponent<ParticleEmitter>();
        Add<PedalParticleScript>(pedals).lifeTime = 1;
        daru.particlesDaru.pedalParticleCreator = Prefab(pedals);

        GameObject explosion = new GameObject("FinalExplosion");
        explosion.AddComponent<Renderer>();
        explosion.AddComponent<AudioSource>();
        FinalAttackScript final = Add<FinalAttackScript>(explosion);
        // The explosion gets a sprite of its own with no looping animations.
        final.Player = Sprite(explosion);
        final.attackCenter = new Vector3(0, 10, -5);
        daru.finalAttackPrefab = Prefab(explosion);

        GameObject chain = Obj("Chain", x, y);
        chain.AddComponent<LineRenderer>();
        ChainScale chainScale = Add<ChainScale>(chain);
        GameObject tip = Obj("ChainTip", x, y);
        tip.AddComponent<Renderer>();
        tip.AddComponent<AudioSource>();
        // The chain tip is a 2 by 2 trigger with a Rigidbody. ChainScale and Daru share this same
        // ChainTip instance.
        Box(tip, 2, 2, 0, 0, true);
        tip.AddComponent<Rigidbody>();
        ChainTip chainTip = Add<ChainTip>(tip);
        chainScale.chainTipScript = chainTip;
        daru.Chain = chain;
        daru.chainTipScript = chainTip;
        // These two helper transforms are children of the hero, so they move with him.
        daru.linkDestinationRotation = Obj("LinkRotation", x, y, 0, hero).transform;
        daru.lookAtEnemyRotation = Obj("LookAtEnemy", x, y, 0, hero).transform;
        // This is the ParticleEmitter that Actor added to the hero.
        daru.attackTracer = hero.GetComponent<ParticleEmitter>();

        // cameraObject must come from MainCamera, because only that camera carries
        // cameraMoveScript and the tween named "cameraShaker" that GetEvent looks up.
        cameraMoveScript cameraScript = cameraObject.GetComponent<cameraMoveScript>();
        daru.mainCameraScript = cameraScript;
        daru.cameraScript = cameraScript;
        daru.cameraReference = cameraObject;
        daru.cameraShaker9 = iTweenEvent.GetEvent(cameraObject, "cameraShaker");

        GameObject engine = Obj("TandemEngine", x - 40, y + 40);
        engine.AddComponent<Renderer>();
        // The engine starts 40 left of and 40 above the hero, and on its own it moves 300 to the
        // right over 10.
        Tween(engine, "tandemRun", iTweenEvent.TweenType.MoveBy, new Vector3(300, 0, 0), 10).playAutomatically = true;
        TandemEngineReset reset = Add<TandemEngineReset>(engine);
        reset.iTweenObject = engine;
        Add<tandemEngine>(engine).Player = Sprite(engine, 0);
        // Both fields point to the same reset script.
        daru.tandemEngine = reset;
        daru.tandemEngineReset = reset;

        DaruWalkSound walk = Add<DaruWalkSound>(hero);
        // The walk sound uses the AudioSource that Actor added, and it shares Daru's walking smoke
        // prefab.
        walk.LandingAudioSource = hero.GetComponent<AudioSource>();
        walk.walkingSmokePrefab = daru.walkingSmokePrefab;
        return daru;
    }

    /// <summary>A moving body standing on its position: a 10 by 20 box at a scale of 0.2, sound and particles.</summary>
    static void Actor(GameObject go, string tag, int layer, Vector3 scale)
    {
        go.tag = tag;
        go.layer = layer;
        go.transform.localScale = scale;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(50, 100, 50);
        box.center = new Vector3(0, 50, 0);
        go.AddComponent<AudioSource>();
        go.AddComponent<ParticleEmitter>();
        go.AddComponent<Rigidbody>();
    }

    static DeathTransition DeathOverlay(Daru daru)
    {
        GameObject overlay = Obj("DeathTransition", 0, 0);
        overlay.AddComponent<Renderer>();
        DeathTransition death = Add<DeathTransition>(overlay);
        // The hero and the overlay refer to each other; the overlay's mode is Spawned.
        death.daruStates = daru;
        death.transitionModes = DeathTransition.TransitionModes.Spawned;
        daru.deathTransition = death;
        return death;
    }

    static GameObject MainCamera(float x, float y)
    {
        // The camera stands 30 above the point it is given, at z = -245.
        GameObject camera = Camera("Main Camera", x, y + 30, -245);
        Tween(camera, "cameraShaker", iTweenEvent.TweenType.ShakePosition, new Vector3(5, 5, 0), 0.5f);
        Add<cameraMoveScript>(camera);
        return camera;
    }

    /// <summary>An enemy prefab: sprite (with the animations that loop), collider on the enemy layer,
    /// health bar line, particles, sound, a child whose renderer flashes on hits, and its effect prefabs.</summary>
    static T Enemy<T>(string name, Daru daru, float health, float moveSpeed, params int[] looping) where T : EnemyHitBehaviour
    {
        GameObject go = new GameObject(name);
        Actor(go, "Enemy", EnemyLayer, new Vector3(0.2f, 0.2f, 0.2f));
        go.AddComponent<LineRenderer>();
        SuperSprite sprite = Sprite(go, looping);
        // The child is named "Body", and it is the renderer that flashes on hits.
        GameObject flash = new GameObject("Body");
        flash.transform.parent = go.transform;
        flash.AddComponent<Renderer>();
        T enemy = Add<T>(go);
        enemy.Player = sprite;
        enemy.layerMasks = Masks();
        enemy.gravity = 6;
        enemy.moveSpeed = moveSpeed;
        enemy.enemyHealth = health;
        enemy.darureference = daru;
        // Effect names carry the enemy's name, so each enemy prefab gets its own effects, such as
        // "Light_EnemyDust".
        enemy.landingParticleGenerator = Effect(name + "Dust");
        enemy.deathParticleGenerator = Effect(name + "Death");
        enemy.bleedParticleGenerator = Effect(name + "Bleed", false, 0.2f);
        enemy.deadTextGenerator = Effect(name + "DeadText");
        enemy.yButtonPrefab = Effect(name + "YButton", false, 0.9f);
        // The health bar draws with the LineRenderer added above, and it starts full at the
        // enemy's health.
        enemy.healthBar.SOFHealthBar = go.GetComponent<LineRenderer>();
        enemy.healthBar.StartingHealth = health;
        // The enemy object itself becomes the prefab; enemies in play come from Place, Instantiate
        // or the spawners.
        Prefab(go);
        return enemy;
    }

    static GameObject Place(GameObject prefab, float x, float y)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        // The copy gets back the prefab's exact name, so "show" and "send" can find it by that
        // name.
        go.name = prefab.name;
        return go;
    }

    static void Level()
    {
        // Ground by kind for the footsteps, walls, a wall-jump wall and a ceiling.
        Block("BambooGround", "Bamboo", GroundLayer, -300, 0, 500, 40);
        // Ground runs from Bamboo at -300 to 200, Wood to 600 and Dirt to 940, then resumes after
        // a gap at 970 and ends at 2800. That 30-wide gap is the pit.
        Block("WoodGround", "Wood", GroundLayer, 200, 0, 400, 40);
        Block("DirtGround", "Dirt", GroundLayer, 600, 0, 340, 40);
        Block("FarDirtGround", "Dirt", GroundLayer, 970, 0, 1830, 40);
        // The walls reach down to y = -5 or below, just under the ground surface. The climb wall
        // stands from -260 to -250 and rises to 300, and the ceiling spans 100 to 160 between y =
        // 24 and 34.
        Block("LeftWall", "Untagged", WallLayer, -100, 30, 10, 35);
        Block("ClimbWall", "Untagged", WallJumpLayer, -260, 300, 10, 305);
        Block("Ceiling", "Untagged", CeilingLayer, 100, 34, 60, 10);
        Block("RightWall", "Untagged", WallLayer, 2790, 300, 10, 310);

        GameObject cameraObject = MainCamera(0, 0);
        Daru daru = Hero(0, 0, cameraObject);
        Add<InputHandler>(Obj("InputHandler", 0, 0));

        // Start of play, HUD, overlays and menus.
        GameObject manager = Obj("GameManager", 0, 0);
        // The overlay is made before gameStartScript, because the script's deathTransition field
        // needs it.
        DeathTransition death = DeathOverlay(daru);
        gameStartScript start = Add<gameStartScript>(manager);
        start.daru = daru;
        start.deathTransition = death;
        Add<SceneIntro>(manager);
        Add<PauseMenuScript>(manager);
        // The high score table starts as an empty text asset.
        Add<HighScore>(Obj("HighScore", 0, 0)).highScoreTable = new TextAsset("") { name = "highScoreTable" };
        Add<healthBarUIScript>(Obj("HUD", 0, 0));
        Add<HealthBar>(Obj("HealthBarUI", 0, 0));
        GameObject combo = Obj("ComboParticles", 0, 0);
        combo.AddComponent<ParticleEmitter>();
        Add<ComboParticles>(combo).mainCameraDawg = cameraObject.GetComponent<Camera>();

        // Volumes along the way.
        Volume<RespawnGate>("RespawnGate", 180, 10);
        // The restore volume stands just past the fire volume at 1220 and works only once.
        HealthRestoreVolume restore = Volume<HealthRestoreVolume>("HealthRestore", 1260, 10);
        restore.darureference = daru;
        restore.oneUse = true;
        for (int i = 1; i <= 3; i++)
        {
            // For collectible i, the sparkle stands at x = 240 + 20i and the 6-wide volume starts
            // at 235 + 20i. For i = 1 that is a sparkle at 260 inside the volume from 255 to 261,
            // which spans y = -5 to 15.
            GameObject sparkle = Obj("CollectibleSparkle" + i, 240 + 20 * i, 10);
            sparkle.AddComponent<ParticleEmitter>();
            particleKiller killer = Add<particleKiller>(sparkle);
            killer.collectParticleCreator = Effect("CollectBurst" + i);
            CollectableScript collectable = Volume<CollectableScript>("Collectible" + i, 235 + 20 * i, 6, 20);
            collectable.CollectibleNumber = i;
            collectable.attachedParticle = killer;
            collectable.DaruScriptReference = daru;
        }
        // The gate at 350 stands inside its volume from 330 to 370. Open, close and collectible
        // move it up 50, down 50 and up 100.
        GameObject gate = Obj("Gate", 350, 0);
        gate.AddComponent<Renderer>();
        Tween(gate, "gateOpen", iTweenEvent.TweenType.MoveBy, new Vector3(0, 50, 0), 1);
        Tween(gate, "gateClose", iTweenEvent.TweenType.MoveBy, new Vector3(0, -50, 0), 1);
        Tween(gate, "gateCollectible", iTweenEvent.TweenType.MoveBy, new Vector3(0, 100, 0), 1);
        iTweenVolume door = Volume<iTweenVolume>("GateVolume", 330, 40);
        door.iTweenObject = gate;
        door.iTweenEventNameOpen = "gateOpen";
        door.iTweenEventNameClose = "gateClose";
        door.iTweenEventNameCollectible = "gateCollectible";
        door.collectibleTriggered = true;
        door.doorSound = true;

        DialogueSequencer dialogue = Volume<DialogueSequencer>("Dialogue", 390, 10);
        dialogue.emotion.Talk = true;
        dialogue.DialogueImages = new Texture[] { new Texture("DialogueImage1"), new Texture("DialogueImage2") };
        dialogue.DialogueTextDisplay = new TextAsset[] { new TextAsset("Hawkage: Wake up, Hakumen.") { name = "Dialogue1" }, new TextAsset("Hawkage: The tower is ahead.") { name = "Dialogue2" } };
        TestDialogue testDialogue = Add<TestDialogue>(Obj("TestDialogue", 0, 0));
        // UItest starts with its renderer turned off.
        Obj("UItest", 0, 0).AddComponent<Renderer>().enabled = false;

        cameraMoveScript cameraScript = cameraObject.GetComponent<cameraMoveScript>();
        // The three camera volumes occupy 420 to 440, 460 to 480 and 500 to 520. The area trigger
        // fixes the camera at (470, 100, -300).
        Volume<CameraZtrigger>("CameraZ", 420, 20).mainCamera = cameraScript;
        CameraAreaTrigger area = Volume<CameraAreaTrigger>("CameraArea", 460, 20);
        area.mainCamera = cameraScript;
        area.fixedCameraLocation = Obj("FixedCameraSpot", 470, 100, -300).transform;
        Volume<CameraLocker>("CameraLock", 500, 20).cameraReference = cameraScript;
        GameObject target = Obj("CameraTarget", 0, 25);
        Add<cameraTargetScript>(target);
        CameraFollow follow = Add<CameraFollow>(Obj("FollowCamera", 0, 25, -100));
        follow.follow = target.transform;
        follow.faceTarget = true;

        GameObject calm = Obj("BasementCalm", 560, 0);
        calm.AddComponent<AudioSource>();
        BasementCalm calmMusic = Add<BasementCalm>(calm);
        // The fight volume from 540 to 600 has a reference to the calm music player at 560.
        Volume<BasementFight>("BasementFight", 540, 60).calmMusicPlayer = calmMusic;

        GameObject tower = Obj("TowerPlatOne", 650, 60);
        tower.AddComponent<Renderer>();
        // The tower platform falls 60 in 1, from y = 60 to the ground.
        Tween(tower, "towerPlatOneFall", iTweenEvent.TweenType.MoveBy, new Vector3(0, -60, 0), 1);
        dreTriggerAttempt towerTrigger = Volume<dreTriggerAttempt>("TowerTrigger", 640, 10);
        towerTrigger.TowerPlatOneFall = tower;
        towerTrigger.player = daru;
        GameObject finalPlatform = Obj("FinalPlatform", 690, 40);
        finalPlatform.AddComponent<Renderer>();
        // The final platform rises 80 and turns 90 degrees about z, both over 2.
        Tween(finalPlatform, "finalPlatform", iTweenEvent.TweenType.MoveBy, new Vector3(0, 80, 0), 2);
        Tween(finalPlatform, "finalPlatformRotate", iTweenEvent.TweenType.RotateBy, new Vector3(0, 0, 90), 2);
        FinalPlatformTrigger platformTrigger = Volume<FinalPlatformTrigger>("FinalPlatformTrigger", 680, 10);
        platformTrigger.FinalPlatform = finalPlatform;
        platformTrigger.player = daru;

        // The fire wall chains its tweens through its completion messages.
        GameObject fireWall = Obj("FireWall", 900, 100);
        // The drop is started by the battle volume. In FireWallScript, names 1 to 3 are the
        // horizontal, vertical and rise tweens, and name 4 is empty.
        fireWall.AddComponent<Renderer>();
        Tween(fireWall, "fireDrop", iTweenEvent.TweenType.MoveBy, new Vector3(0, -100, 0), 1, "DropDownComplete");
        Tween(fireWall, "fireHorizontal", iTweenEvent.TweenType.MoveBy, new Vector3(100, 0, 0), 1, "HorizontalComplete");
        Tween(fireWall, "fireVertical", iTweenEvent.TweenType.MoveBy, new Vector3(0, 100, 0), 1, "VerticalComplete");
        Tween(fireWall, "fireRise", iTweenEvent.TweenType.RotateBy, new Vector3(0, 0, 180), 1);
        FireWallScript fire = Add<FireWallScript>(fireWall);
        fire.iTweenObject = fireWall;
        fire.iTweenEventName1 = "fireHorizontal";
        fire.iTweenEventName2 = "fireVertical";
        fire.iTweenEventName3 = "fireRise";
        fire.iTweenEventName4 = "";
        GameObject bell = Obj("CallbackBell", 720, 20);
        bell.AddComponent<Renderer>();
        bell.AddComponent<AudioSource>().clip = new AudioClip("BellSound");
        Add<CallbackExample>(bell);
        // Both of the bell's tweens play on their own. Ring sends PlaySound with the parameter
        // "0.5", and paint sends ChangeToYellow.
        Tween(bell, "ring", iTweenEvent.TweenType.ShakePosition, new Vector3(2, 2, 0), 0.5f, "PlaySound", "0.5").playAutomatically = true;
        Tween(bell, "paint", iTweenEvent.TweenType.RotateBy, new Vector3(0, 90, 0), 0.5f, "ChangeToYellow").playAutomatically = true;

        // A battle of two waves; its end opens the battle door and starts the fire wall.
        GameObject battleDoor = Block("BattleDoor", "Untagged", WallLayer, 855, 600, 10, 605);
        // The door spans 855 to 865 and reaches from y = 600 down to -5. It is opened by the end
        // of the battle or shaken when the hero leaves early, and the fire wall's reset shake
        // works the same way.
        Tween(battleDoor, "battleDoorOpen", iTweenEvent.TweenType.MoveBy, new Vector3(0, 60, 0), 1);
        Tween(battleDoor, "battleDoorReset", iTweenEvent.TweenType.ShakePosition, new Vector3(3, 0, 0), 0.5f);
        Tween(fireWall, "fireReset", iTweenEvent.TweenType.ShakePosition, new Vector3(3, 0, 0), 0.5f);
        // This one enemy prefab, with 20 health, feeds all three spawners and the wave spawner.
        MediumEnemyClass waveEnemy = Enemy<MediumEnemyClass>("Light_Enemy", daru, 20, 30, MediumLoops);
        // The battle volume spans 750 to 850 and y = -5 to 395.
        SpawnVolumeScript battle = Volume<SpawnVolumeScript>("BattleVolume", 750, 100, 400);
        battle.iTweenObject = battleDoor;
        battle.iTweenEventNameBattleFinished = "battleDoorOpen";
        battle.iTweenEventLeaveBeforeEndOfFight = "battleDoorReset";
        battle.triggerEventWhenBattleFinishes = true;
        battle.triggerEventLeaveBeforeEnd = true;
        battle.iTweenObject2 = fireWall;
        battle.iTweenEventNameBattleFinished2 = "fireDrop";
        battle.iTweenEventLeaveBeforeEndOfFight2 = "fireReset";
        battle.triggerEventWhenBattleFinishes2 = true;
        battle.triggerEventLeaveBeforeEnd2 = true;
        // Area 1 spawns at 780 and 820, and area 2 spawns at 800.
        battle.enemySpawnsInArea1 = new[] { Spawner("Spawner1", 780, waveEnemy.gameObject), Spawner("Spawner2", 820, waveEnemy.gameObject) };
        battle.enemySpawnsInArea2 = new[] { Spawner("Spawner3", 800, waveEnemy.gameObject) };
        GameObject waveSpawner = Obj("WaveSpawner", 880, 0);
        waveSpawner.AddComponent<Renderer>();
        Add<EnemyWaveSpawner>(waveSpawner).enemyPrefab = waveEnemy.gameObject;

        // The kill volume lies under the ground from the battle door to past the pit, so whatever
        // falls into the pit meets it.
        KillVolume pit = Volume<KillVolume>("KillVolume", 900, 160, 400);
        // The volume is built from 900 to 1060, centred at 980, then lowered to y = -230. With h =
        // 400 it spans -430 to -30, below the ground.
        pit.transform.position = new Vector3(980, -230, 0);
        pit.darureference = daru;
        Volume<OutOfWorldFix>("OutOfWorldFix", 1050, 10).darureference = daru;
        // The block is on layer 0, so it is in none of the masks, and it carries an OutOfWorldFix
        // of its own.
        GameObject stuck = Block("OutOfWorldBlock", "Untagged", 0, 1100, 20, 10, 25);
        Add<OutOfWorldFix>(stuck).darureference = daru;
        // An enemy in front of the fire, to be launched into it; the health volume comes after.
        Place(Enemy<MediumEnemyClass>("FireEnemy", daru, 50, 30, MediumLoops).gameObject, 1190, 0);
        // The fire enemy at 1190 stands in front of the fire volume from 1220 to 1230. The goal
        // volume from 2700 to 2720 stands before the right wall at 2790.
        Volume<FireVolume>("FireVolume", 1220, 10).darureference = daru;
        Volume<Goal>("Goal", 2700, 20);

        // The enemies, each with room of its own.
        Place(Enemy<MediumEnemyClass>("MediumEnemy", daru, 50, 30, MediumLoops).gameObject, 1300, 0);
        // The enemies are placed at 1300, 1550, 1800 and 2300. The flyer starts at y = 30.
        Place(Enemy<SuperMediumEnemyClass>("SuperMediumEnemy", daru, 50, 30, 0, 2, 4, 6, 8).gameObject, 1550, 0);
        HeavyEnemyClass heavy = Enemy<HeavyEnemyClass>("HeavyEnemy", daru, 100, 20, 0, 2, 4, 8);
        // The heavy enemy attacks within 50 and sees the hero from 150.
        heavy.attackRadius = 50;
        heavy.playerSightDistance = 150;
        Place(heavy.gameObject, 1800, 0);
        // It sees the hero from as high as a level one launch throws it.
        FlyingEnemyClass flyer = Enemy<FlyingEnemyClass>("FlyingEnemy", daru, 30, 40, 0, 1, 4, 5, 6);
        flyer.playerSightDistance = 450;
        Place(flyer.gameObject, 2300, 30);
        // The training dummy at 60 has a move speed of 0, and only its animation 0 loops.
        Place(Enemy<Dummy>("TrainingDummy", daru, 50, 0, 0).gameObject, 60, 0);

        // Small behaviours of the set.
        Add<Rotator>(Obj("Windmill", 120, 80));
        // These objects only decorate the set; the eyeball turns toward the hero's transform.
        GameObject ghost = Obj("GhostSign", 140, 60);
        ghost.AddComponent<Renderer>();
        Add<AlphaBlend>(ghost);
        GameObject river = Obj("River", 400, -20);
        river.AddComponent<Renderer>();
        Add<ScrollingUVs>(river);
        Add<SuperAwesomeMoveTime>(Obj("Cloud", 300, 150)).speed = 0.5f;
        Add<EyeballLookAt>(Obj("Eyeball", 600, 120)).targetPlayer = daru.transform;
        Add<CenterFinalAttack>(Obj("FinalAttackCenter", 0, 0)).attackCenter = new Vector3(0, 10, 0);
    }

    static EnemySpawner Spawner(string name, float x, GameObject enemy)
    {
        // Each spawner stands on the ground at y = 0 and spawns the prefab it is given.
        GameObject go = Obj(name, x, 0);
        go.AddComponent<Renderer>();
        EnemySpawner spawner = Add<EnemySpawner>(go);
        spawner.enemyPrefab = enemy;
        return spawner;
    }

    // ---- rooms ----------------------------------------------------------------------------------

    static void BossArena()
    {
        // The arena floor runs from -400 to 400.
        Block("ArenaFloor", "Dirt", GroundLayer, -400, 0, 800, 40);
        GameObject cameraObject = MainCamera(0, 0);
        Daru daru = Hero(0, 0, cameraObject);
        Add<InputHandler>(Obj("InputHandler", 0, 0));
        DeathOverlay(daru);

        // The boss and its four look transforms share the position (0, 150, 50); only the looks'
        // rotations differ, by 20 degrees of pitch or 30 of yaw.
        GameObject boss = Obj("Boss", 0, 150, 50);
        BossControlScript control = Add<BossControlScript>(boss);
        control.headTiltUp = Look("HeadTiltUp", -20, 0);
        control.headTiltDown = Look("HeadTiltDown", 20, 0);
        control.lookLeft = Look("LookLeft", 0, -30);
        control.lookRight = Look("LookRight", 0, 30);
        // The hands are built 120 to each side.
        control.bosshandReference = Hand<BossHands>("LeftHand", -120, daru);
        control.bosshandReferenceRight = Hand<BossHandsRight>("RightHand", 120, daru);
        GameObject weakSpot = Obj("BossWeakSpot", 0, 60);
        Box(weakSpot, 20, 20, 0, 0, true);
        Add<BossHitBoxEnemy>(weakSpot);
        Add<BossFunTest>(Obj("BossBackdrop", 0, 300, 100)).yPos = 10;
        MediumEnemyClass minion = Enemy<MediumEnemyClass>("Light_Enemy", daru, 20, 30, MediumLoops);
        // The minion is copied at -200 without the renaming that Place does.
        UnityEngine.Object.Instantiate(minion.gameObject, new Vector3(-200, 0, 0), Quaternion.identity);
    }

    static Transform Look(string name, float x, float y)
    {
        // Every look transform stands at the boss's position.
        GameObject look = Obj(name, 0, 150, 50);
        look.transform.rotation = Quaternion.Euler(x, y, 0);
        return look.transform;
    }

    static T Hand<T>(string name, float x, Daru daru) where T : MonoBehaviour
    {
        GameObject hand = Obj(name, x, 60);
        hand.AddComponent<Renderer>();
        Box(hand, 100, 30, 0, 0, true);
        T script = Add<T>(hand);
        Dictionary<string, Vector3> spots = new Dictionary<string, Vector3>
        {
            { "handPositionTop", new Vector3(x, 40, 0) }, { "handPositionBottom", new Vector3(x, 10, 0) },
            { "handVertSlamStart", new Vector3(0, 150, 0) }, { "handVertSlamEnd", new Vector3(0, 10, 0) },
            { "handHoriAttackStart", new Vector3(x * 2, 15, 0) }, { "handHoriAttackEnd", new Vector3(-x * 2, 15, 0) },
            { "handFallBackPosition", new Vector3(x * 1.5f, 120, 0) }
        };
        // Each key must name a public field of T, because GetField returns null for a missing one
        // and SetValue then throws. For x = -120, markers named like "LeftHand.handPositionTop" go
        // to (-120, 40), the horizontal attack runs from -240 to 240 at y = 15, and the fall-back
        // spot is at (-180, 120).
        foreach (var spot in spots)
            typeof(T).GetField(spot.Key).SetValue(script, Obj(name + "." + spot.Key, spot.Value.x, spot.Value.y).transform);
        // daruReference is set the same way, so T must declare it too.
        typeof(T).GetField("daruReference").SetValue(script, daru);
        return script;
    }

    static void Prototypes()
    {
        Camera("Main Camera", 0, 10, -50);
        Block("TestGround", "Dirt", GroundLayer, -200, 0, 400, 20);

        // The first hero prototype, named as the hero so that the projectile finds it.
        GameObject mover = Obj("Hakumen", -100, 30);
        // The prototype hero is a 2 by 2 box with a Rigidbody, and it jumps at 60 with an uptime
        // of 10.
        Box(mover, 2, 2);
        mover.AddComponent<Rigidbody>();
        movementScript moverScript = Add<movementScript>(mover);
        moverScript.jumpSpeed = 60;
        moverScript.uptime = 10;

        GameObject platformer = Obj("Platformer", 0, 5);
        platformer.AddComponent<CharacterController>();
        GameObject body = Obj("PlatformerBody", 0, 1, 0, platformer);
        // PlayerControl sits on the same object as PlatformerPhysics and the CharacterController,
        // and the body child sits one unit higher.
        PlatformerPhysics physics = Add<PlatformerPhysics>(platformer);
        physics.body = body.transform;
        Add<PlayerControl>(platformer);

        GameObject fighter = Obj("Fighter", 100, 0);
        GameObject right = Obj("RightFist", 105, 5, 0, fighter);
        GameObject left = Obj("LeftFist", 95, 5, 0, fighter);
        Character character = Add<Character>(fighter);
        // The fists stand 5 to each side of the fighter and 5 up. The same two ChildScripts are
        // referenced both one by one and through childScripts.
        character.goRghtFist = right;
        character.goLeftFist = left;
        character.rightFist = Add<ChildScript>(right);
        character.rightFist.someString = "jab";
        character.leftFist = Add<ChildScript>(left);
        character.leftFist.someString = "hook";
        character.childScripts = new[] { character.rightFist, character.leftFist };

        GameObject sword = Obj("SwordHitbox", 150, 5);
        Box(sword, 10, 10, 0, 0, true);
        // The sword hitbox is a 10 by 10 trigger whose SwordTest field points back at its own
        // object.
        Add<HitboxScript>(sword).SwordTest = sword;
        GameObject links = Obj("ChainLinks", 0, 0);
        links.AddComponent<Renderer>();
        Add<ChainTile>(links);
        Add<ProjectileScript>(Obj("Projectile", 0, 0));
        Add<JimmyTheProjectile>(Obj("Jimmy", 0, 0));
    }
}
