// The three scenes, built in code as a designer lays them out in the editor: objects carrying the
// game's scripts, buttons wired to their handlers, prefabs kept under an inactive container so that
// no search finds them. Art is blank: sprites, materials and clips are only names (and lengths and
// events).
// The floor is the y = 0 plane; the hero starts at the origin, exits lie east and west, treasure
// north-east and north-west, enemies further north, customers, cashiers and the alarm south.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Every object lies on the y = 0 plane; a null tag keeps the default tag. The position is set
    /// after the parent and is a world position, so a child lands at (x, 0, z) and not at its
    /// parent's position unless given the parent's coordinates.
    /// </summary>
    private static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        go.tag = tag ?? go.tag;
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, 0, z);
        // An inactive object, or anything under it, is skipped by GameObject.Find and by the show
        // command, so click cannot reach it.
        go.SetActive(active);
        return go;
    }

    private static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// Listeners are added in argument order, and a click runs them in that order, so the order of
    /// calls passed here is the order in which a click takes effect.
    /// </summary>
    private static Button Press(string name, Transform parent, params Action[] calls)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        foreach (var call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// Builds a grid with count child cells named after the bar: ArmorBar with 30 gives
    /// ArmorBarCell1 to ArmorBarCell30, all handed to the Bar as childsBgs.
    /// </summary>
    private static Bar Cells(string name, Transform parent, int count)
    {
        var go = Obj(name, parent);
        go.AddComponent<GridLayoutGroup>();
        var bar = go.AddComponent<Bar>();
        bar.childsBgs = Enumerable.Range(1, count).Select(i => Obj(name + "Cell" + i, go.transform)).ToArray();
        return bar;
    }

    /// <summary>
    /// The event calls functionName with the given delay, as used by the characters' actions below.
    /// </summary>
    private static AnimationEvent Event(string functionName, float delay)
    {
        return new AnimationEvent { functionName = functionName, delay = delay };
    }

    /// <summary>
    /// Three images named name1 to name3, e.g. StarOn1, StarOn2, StarOn3.
    /// </summary>
    private static GameObject[] Stars(string name, Transform parent)
    {
        return Enumerable.Range(1, 3).Select(i => Picture(name + i, parent).gameObject).ToArray();
    }

    public static void Loading()
    {
        var canvas = Obj("Canvas").transform;
        // FakeLoading starts with an empty bar and a text at 0%.
        var loading = Obj("FakeLoading", canvas).AddComponent<FakeLoading>();
        loading.ProgressBar = Picture("ProgressBar", canvas);
        loading.ProgressBar.fillAmount = 0;
        loading.Progress = Label("Progress", canvas, "LOADING...0%");
    }

    public static void Menu()
    {
        var camera = Obj("Main Camera", tag: "MainCamera");
        var manager = Obj("MenuManager").AddComponent<MenuManager>();
        // The camera and its listener are held by the manager, which gets them from here.
        manager.CameraMain = camera.AddComponent<Camera>();
        manager.CameraAudioListener = camera.AddComponent<AudioListener>();
        var canvas = Obj("Canvas").transform;

        var main = manager.PopupMainMenu = Obj("PopupMainMenu", canvas);
        // The level list starts hidden; btnBack hides it again and shows the main menu.
        var levels = manager.PopupLevels = Obj("PopupLevels", canvas, active: false);
        manager.PanelLevels = Obj("PanelLevels", levels.transform);
        manager.PanelLevels.AddComponent<GridLayoutGroup>();
        // Only one level button is built, btnLevel1 for level 1, and the manager holds it as
        // LevelButton.
        var template = manager.LevelButton = Obj("btnLevel1", manager.PanelLevels.transform);
        template.AddComponent<Image>();
        var levelButton = template.AddComponent<LevelButton>();
        template.AddComponent<Button>().onClick.AddListener(levelButton.LoadLevel);
        levelButton.LevelNumber = 1;
        levelButton.TextLevelNumber = Label("TextLevelNumber", template.transform, "1");
        levelButton.SpriteButtonOpened = new Sprite("LevelOpened");
        levelButton.SpriteButtonLocked = new Sprite("LevelLocked");
        // Each level button has two sets of three stars, one for an opened level and one for a
        // locked one.
        levelButton.StarsOpened = Stars("StarOpened", template.transform);
        levelButton.StarsLocked = Stars("StarLocked", template.transform);
        Press("btnBack", levels.transform, () => levels.SetActive(false), () => main.SetActive(true));

        var start = Press("btnStart", main.transform, manager.btnStart);
        // The only object set off the floor plane: the start button is moved to (3, 1, 0).
        start.transform.position = new Vector3(3, 1, 0);
        var sound = Obj("btnSound", main.transform);
        manager.ImageSoundButton = sound.AddComponent<Image>();
        sound.AddComponent<Button>().onClick.AddListener(manager.btnSoundOnOff);
        manager.SoundEnabled = new Sprite("SoundOn");
        manager.SoundDisabled = new Sprite("SoundOff");
        var quit = Press("btnQuit", main.transform, manager.btnQuit);
        Press("btnMoreGames", main.transform, () => manager.OpenGameURL("https://example.com/more-games"));
        var youtube = Obj("btnYoutube", main.transform);
        youtube.AddComponent<YoutubeButton>();
        // The YouTube button goes through ClickBehaviour, which holds the object and the function
        // name; its Button calls PerformClick.
        var click = youtube.AddComponent<ClickBehaviour>();
        click.clickObject = youtube;
        click.clickFunction = "Click_YoutubeButton";
        youtube.AddComponent<Button>().onClick.AddListener(click.PerformClick);

        manager.TextLoading = Label("TextLoading", canvas, "LOADING...", false).gameObject;
        manager.TextLoadingLevel = Label("TextLoadingLevel", canvas, "LOADING LEVEL...", false).gameObject;
        // Fade starts inactive with a fully transparent black image; quick play only activates it,
        // and it carries toGame.
        var fade = Obj("Fade", canvas, active: false);
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        fade.AddComponent<toGame>();
        Press("btnQuickPlay", main.transform, () => fade.SetActive(true));

        // The ad banner is an inactive label handed to AdsActivator.
        Obj("Ads").AddComponent<AdsActivator>().ads = new[] { Label("AdBanner", canvas, "AD", false).gameObject };
        // Resizer gets the start and quit buttons.
        Obj("Resizer").AddComponent<Resizer>().btn = new[] { start.gameObject, quit.gameObject };
    }

    public static void Game()
    {
        // Twelve one-second clips, given to GameManager as sounds.
        var clips = new[] { "footstep", "footstep2", "door", "swing", "smoke", "smokeHiss", "hit1", "hit2", "hit3", "potion", "gulp", "coins" }
            .Select(name => new AudioClip(name, 1f)).ToArray();
        // Everything under this inactive container is inactive in the hierarchy, so show skips
        // these prefabs and click cannot reach them.
        var prefabs = Obj("Prefabs", active: false).transform;

        // The mission starts first, so that in survival the wave's title replaces its task's.
        var mission = Obj("Mission").AddComponent<Mission>();
        mission.generate = true;

        // The game's managers sit together: ShopManager and MissionManager find GameManager beside them.
        var managers = Obj("GameManager");
        var game = managers.AddComponent<GameManager>();
        var shop = managers.AddComponent<ShopManager>();
        var missions = managers.AddComponent<MissionManager>();
        managers.AddComponent<AudioSource>();
        // Two music tracks of 90 and 120 seconds.
        game.musics = new[] { new AudioClip("music1", 90f), new AudioClip("music2", 120f) };
        game.sounds = clips;
        game.soundManager = Obj("SoundManager").AddComponent<AudioSource>();
        // The pause button plays this object by its name, "ClickSound", through game.SoundPlay.
        Obj("ClickSound").AddComponent<AudioSource>().clip = new AudioClip("click", 0.2f);
        shop.ss = new AudioClip("select", 0.5f);
        shop.ss2 = new AudioClip("select2", 0.5f);
        shop.mm = missions;
        // Prices are matched by index to weaponsImage and to player.weapons: Sword 0, Axe 300,
        // Hammer 700, Katana 1500.
        shop.weaponsPrice = new[] { 0, 300, 700, 1500 };
        shop.weaponsImage = new[] { "Sword", "Axe", "Hammer", "Katana" }.Select(n => new Sprite(n)).ToArray();
        missions.availableTasks = new[] { TaskType.Steal, TaskType.Rob, TaskType.KnockoutCustomer, TaskType.KillPolice, TaskType.Boss };

        missions.currentMission = mission;

        // Spawn points: GamePointsManager fills its arrays from these children, skipping each first one.
        var points = Obj("GamePoints").AddComponent<GamePointsManager>();
        // Both arrays start null.
        points.botSpawns = null;
        points.bossSpawns = null;
        var botPoints = Obj("#BotPoints", points.transform).transform;
        // The label objects come first so that they are the skipped first children: three bot
        // points and one boss point remain.
        Obj("BotPointsLabel", botPoints);
        Obj("BotPoint1", botPoints, 0, 15);
        Obj("BotPoint2", botPoints, 6, 17);
        Obj("BotPoint3", botPoints, -6, 17);
        var bossPoints = Obj("#BossPoints", points.transform).transform;
        Obj("BossPointsLabel", bossPoints);
        Obj("BossPoint", bossPoints, 0, 20);
        // The shop positions lie far south, the player at z -50 and the camera at z -45.
        points.playerShopPos = Obj("PlayerShopPos", points.transform, 0, -50).transform;
        points.camShopPos = Obj("CamShopPos", points.transform, 0, -45).transform;

        Obj("EnemyBox", tag: "enemyBox");
        // Three waypoints tagged botWayPoint south of the origin.
        foreach (var (x, z) in new[] { (4f, -6f), (-4f, -6f), (0f, -10f) })
            Obj("WayPoint", null, x, z, "botWayPoint");
        Obj("RunawayPoint", null, 0, -16, "runawayPoint");
        // The alarm sits on the runaway point at (0, -16).
        Obj("Alarm", null, 0, -16).AddComponent<BoxCollider>().gameObject.AddComponent<Alarm>();
        // The bot destroyer lies at z 40, north of every spawn point (z 15 to 20).
        Obj("BotDestroyer", null, 0, 40).AddComponent<BoxCollider>().gameObject.AddComponent<BotDestroyer>();
        // The treasures carry the targetPos tag, as does the Goodie prefab below.
        foreach (var (name, x, z) in new[] { ("Treasure1", 6f, 6f), ("Treasure2", -6f, 6f), ("Treasure3", 0f, 9f) })
            Obj(name, null, x, z, "targetPos").AddComponent<BoxCollider>();
        Obj("ObstaclePoint1", null, 3, 3, "obstaclePoints");
        Obj("ObstaclePoint2", null, -3, 3, "obstaclePoints");

        // Exits: the mission opens one; the doors of the others are shut.
        foreach (var (name, x) in new[] { ("ExitEast", 12f), ("ExitWest", -12f) })
        {
            var exit = Obj(name, null, x);
            exit.AddComponent<BoxCollider>();
            // Math.Sign places each door one unit beyond its exit: east x 12 gives a door at 13,
            // west -12 gives -13.
            var door = Obj(name + "Door", exit.transform, x + Math.Sign(x), 0, "door");
            door.AddComponent<Animator>();
            door.AddComponent<BoxCollider>();
            // Each exit holds only its own door.
            exit.AddComponent<LeavePoint>().doors = new[] { door };
        }
        // The two north doors at z 11 carry Doors and no LeavePoint, so no exit goes through them.
        foreach (var (name, x) in new[] { ("DoorNorthEast", 3f), ("DoorNorthWest", -3f) })
        {
            var door = Obj(name, null, x, 11, "door");
            door.AddComponent<Animator>();
            door.AddComponent<BoxCollider>();
            door.AddComponent<Doors>();
        }

        // Props.
        var crate = Obj("Crate", null, 2, -3);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<MeshRenderer>();
        // The crate's texture comes from one of two materials.
        crate.AddComponent<RandomTexture>().materials = new[] { new Material("Wood"), new Material("DarkWood") };
        crate.AddComponent<Breakable>();
        // Given the crate's coordinates explicitly, since Obj sets world positions.
        Obj("CratePiece", crate.transform, 2, -3).AddComponent<BoxCollider>();
        var dummy = Obj("PoliceDummy", null, -2, -3);
        dummy.AddComponent<CapsuleCollider>();
        // The dummy's own Animator is passed to policeWcHit.
        dummy.AddComponent<policeWcHit>().anim = dummy.AddComponent<Animator>();
        var booth = Obj("PoliceBooth", null, -6);
        booth.AddComponent<BoxCollider>();
        booth.AddComponent<AudioSource>().clip = new AudioClip("siren", 3f);
        booth.AddComponent<policeWC>();
        // The ragdoll is kept inactive under the prefabs, and StrawMan's RagdollLoader is given
        // it.
        var ragdoll = Obj("Ragdoll", prefabs);
        var hips = Obj("Hips", ragdoll.transform);
        hips.AddComponent<Rigidbody>();
        hips.AddComponent<CharacterJoint>();
        hips.AddComponent<CapsuleCollider>();
        var straw = Obj("StrawMan", null, -4, -5);
        Obj("StrawManHips", straw.transform, -4, -5);
        straw.AddComponent<RagdollLoader>().ragdoll = ragdoll;
        var cargo = Obj("CargoStack", prefabs, 5, -5);
        // Two cargo variants: the first with boxes and barrels, the second with sacks; WorldInit
        // gets the stack as randomSpawn.
        cargo.AddComponent<VariousCargo>().cargos = new[]
        {
            new Cargo { objects = new[] { Obj("Boxes", cargo.transform, 5, -5), Obj("Barrels", cargo.transform, 5, -5) } },
            new Cargo { objects = new[] { Obj("Sacks", cargo.transform, 5, -5) } }
        };
        var perfomance = Obj("PerfomanceChecker", prefabs);
        perfomance.AddComponent<PerfomanceChecker>();
        var world = Obj("WorldInit").AddComponent<WorldInit>();
        world.prefabs = new[] { perfomance };
        world.randomSpawn = new[] { cargo };
        Obj("DebugMoney").AddComponent<NotFinalVersionAddMoney>();

        // Prefabs.
        var blood = Obj("Blood", prefabs);
        blood.AddComponent<ParticleSystem>();
        blood.AddComponent<bloodDestroy>();
        var pool = Obj("BloodPool", prefabs);
        // The blood pool is given to every bot as bloodPref; the Blood particle prefab goes to the
        // hero.
        pool.AddComponent<MeshRenderer>().material = new Material("BloodPool");
        pool.AddComponent<bloodPool>();
        var smoke = Obj("SmokeCloud", prefabs);
        smoke.AddComponent<ParticleSystem>();
        // The smoke cloud's Destroyer gets a life of 6 seconds.
        smoke.AddComponent<Destroyer>().Life = 6f;
        var gamePrefabs = Obj("GamePrefabs").AddComponent<GamePrefabs>();
        gamePrefabs.swordSource = gamePrefabs.gameObject.AddComponent<AudioSource>();
        gamePrefabs.swordSound = new AudioClip("sword", 0.5f);
        gamePrefabs.radarPoint = Obj("RadarPoint", prefabs);
        gamePrefabs.radarPointRed = Obj("RadarPointRed", prefabs);
        // The red and yellow radar points follow the radar; the plain one has no MapNavigator.
        gamePrefabs.radarPointRed.AddComponent<MapNavigator>().followRadar = true;
        gamePrefabs.radarPointYellow = Obj("RadarPointYellow", prefabs);
        gamePrefabs.radarPointYellow.AddComponent<MapNavigator>().followRadar = true;
        var goodie = Obj("Goodie", prefabs, tag: "targetPos");
        goodie.AddComponent<BoxCollider>();
        goodie.AddComponent<rotat>();
        gamePrefabs.goodies = new[] { goodie };
        var barrel = Obj("Barrel", prefabs);
        barrel.AddComponent<BoxCollider>();
        barrel.AddComponent<Breakable>();
        gamePrefabs.obstacles = new[] { barrel };

        // Builds a bot prefab from name, tag, health, reward and weapon damage. A "peaceful" tag
        // makes it peaceful and gives it no weapon. Others get a weapon tagged enemyWeapon whose
        // collider starts disabled, and an attack action whose events call enabledBox at 0.3 s and
        // disabledBox at 0.6 s.
        Func<string, string, float, int, int, AiController> bot = (name, tag, health, reward, damage) =>
        {
            var go = Obj(name, prefabs, tag: tag);
            var ai = go.AddComponent<AiController>();
            go.AddComponent<Animator>();
            go.AddComponent<AnimationsHelper>();
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<NavMeshAgent>();
            ai.healthMaximum = health;
            ai.reward = reward;
            ai.bloodPref = pool;
            ai.wpDamage = new[] { damage };
            ai.isPeaceful = tag == "peaceful";
            var canvas = Obj(name + "Canvas", go.transform);
            canvas.AddComponent<Billboard>();
            ai.canvasBot = canvas.transform;
            ai.healthBar = Picture("BotHealthBar", canvas.transform);
            // Each bot carries its own RadarPoint child, apart from the GamePrefabs radar prefabs.
            Obj("RadarPoint", go.transform);
            if (!ai.isPeaceful)
            {
                ai.weapon = Obj(name + "Weapon", go.transform, tag: "enemyWeapon");
                ai.weapon.AddComponent<BoxCollider>().enabled = false;
                ai.weapon.AddComponent<botAttack>();
                ai.weapon.AddComponent<policeBaton>().Papa = ai;
                ai.actions.attack = new CharacterAction { name = "attack", animationName = "attack", events = new[] { Event("enabledBox", 0.3f), Event("disabledBox", 0.6f) } };
            }
            return ai;
        };
        // Stats (health, reward, damage): Enemy 30/20/10 aggressive, Guard 40/30/10 standing, Boss
        // 100/100/20 boss and aggressive, Prisoner 30/20/10 standing, Customer 30/10/0, Cashier
        // 20/40/0 standing.
        var enemy = bot("Enemy", "enemy", 30, 20, 10);
        enemy.isAgressive = true;
        var guard = bot("Guard", "enemy", 40, 30, 10);
        guard.isStanding = true;
        var boss = bot("Boss", "enemy", 100, 100, 20);
        boss.isBoss = boss.isAgressive = true;
        var prisoner = bot("Prisoner", "enemy", 30, 20, 10);
        prisoner.isStanding = true;
        var customer = bot("Customer", "peaceful", 30, 10, 0);
        var cashier = bot("Cashier", "peaceful", 20, 40, 0);
        cashier.isStanding = true;
        // The customer is listed among the enemies next to the enemy; the prisoner goes only to
        // MissionManager and the cashier only to the spawner.
        gamePrefabs.enemies = new[] { enemy.gameObject, customer.gameObject };
        gamePrefabs.guards = new[] { guard.gameObject };
        gamePrefabs.bosses = new[] { boss.gameObject };
        missions.prisonerPrefab = prisoner.gameObject;

        var spawner = Obj("BotSpawner").AddComponent<BotSpawner>();
        // Cashiers spawn at (8, -8) and (-8, -8), the customer at (2, -8).
        spawner.npcs = new[]
        {
            new NPC { prefab = new[] { cashier.gameObject }, points = new[] { Obj("CashierPoint1", null, 8, -8).transform, Obj("CashierPoint2", null, -8, -8).transform } },
            new NPC { prefab = new[] { customer.gameObject }, points = new[] { Obj("CustomerPoint", null, 2, -8).transform } }
        };

        // The hero, its model with the legacy animation, weapons and armour.
        var hero = Obj("Hero", tag: "Player");
        var player = hero.AddComponent<playerControl>();
        hero.AddComponent<CharacterController>();
        var armorController = hero.AddComponent<ArmorController>();
        // Player, game manager and shop are linked by hand: the player holds both, and the game
        // manager holds the player.
        player.gc = game;
        player.shp = shop;
        game.pl = player;
        player.blood = blood;
        player.smoke = smoke;
        player.dif = new Material("Hero");
        player.invs = new Material("HeroInvisible");
        player.fightNearby = Obj("FightNearby", hero.transform);
        player.smokeEffect = Obj("SmokeEffect", hero.transform).AddComponent<ParticleSystem>();
        // The hero's smoke effect starts with emission off.
        player.smokeEffect.enableEmission = false;
        Obj("Arrow", hero.transform).AddComponent<Arrow>();
        // SurviveArrow starts inactive and goes to MissionManager.
        missions.arrow = Obj("SurviveArrow", hero.transform, active: false);
        var model = Obj("HeroModel", hero.transform, tag: "weapon");
        player.model = model.AddComponent<SkinnedMeshRenderer>();
        player.model.material = player.dif;
        var animation = model.AddComponent<Animation>();
        animation.clip = new AnimationClip("idle");
        // The footsteps fall at a quarter and three quarters of each clip: walk is 1 s with events
        // at 0.25 and 0.75, run is 0.6 s with 0.15 and 0.45.
        animation.AddClip(new AnimationClip("walk", 1f, (0.25f, "FootStep"), (0.75f, "FootStep")), "walk");
        animation.AddClip(new AnimationClip("run", 0.6f, (0.15f, "FootStep"), (0.45f, "FootStep")), "run");
        // The attack's events enable the collider at 0.2 s, disable it at 0.5 s and end the attack
        // at 0.6 s, matching each weapon's timeAttack of 0.6.
        model.AddComponent<AnimationsHelper>().actions = new[]
        {
            new CharacterAction { name = "idle", animationName = "idle", interrupt = true, events = new AnimationEvent[0] },
            new CharacterAction { name = "walk", animationName = "walk", interrupt = true, events = new AnimationEvent[0] },
            new CharacterAction { name = "run", animationName = "run", interrupt = true, events = new AnimationEvent[0] },
            new CharacterAction { name = "isAttack", animationName = "attack", interrupt = true,
                events = new[] { Event("setCilliderEnable", 0.2f), Event("setCilliderDisable", 0.5f), Event("endAttack", 0.6f) } }
        };
        // The model's box collider starts disabled.
        model.AddComponent<BoxCollider>().enabled = false;
        // (damage, energy) by weapon index: Sword (10, 10), Axe (15, 15), Hammer (25, 20), Katana
        // (35, 25).
        var weaponStats = new[] { (10, 10), (15, 15), (25, 20), (35, 25) };
        // Weapons are built from the shop's sprites, so each weapon object takes its sprite's name
        // and the same index as its price.
        player.weapons = shop.weaponsImage.Select((sprite, i) =>
        {
            var weapon = Obj(sprite.name, model.transform).AddComponent<weaponInfo>();
            weapon.damage = weaponStats[i].Item1;
            weapon.enegryCount = weaponStats[i].Item2;
            weapon.timeAttack = 0.6f;
            weapon.gameObject.AddComponent<weaponBoxControl>();
            return weapon;
        }).ToArray();
        armorController.materials = new[] { new Material("Shirt"), new Material("Leather"), new Material("Plate") };
        // Builds one armour slot from (name, price, armor, absorbtion) rows; e.g. LeatherVest
        // costs 150, gives 30 armour and absorbs 0.2.
        Func<string, ArmorType, (string name, int price, int armor, float absorbtion)[], Armor> armorPart = (name, type, items) =>
        {
            var part = Obj(name, model.transform).AddComponent<Armor>();
            part.type = type;
            part.items = items.Select(i => new Item { price = i.price, armor = i.armor, absorbtion = i.absorbtion }).ToArray();
            for (int i = 0; i < items.Length; i++)
                if (items[i].name != null)
                    (part.items[i].go = Obj(items[i].name, part.transform)).AddComponent<MeshRenderer>();
            return part;
        };
        armorController.armor = new[]
        {
            armorPart("Torse", ArmorType.Torse, new[] { ((string)null, 0, 10, 0f), ("LeatherVest", 150, 30, 0.2f), ("PlateArmor", 400, 60, 0.4f) }),
            armorPart("Hat", ArmorType.Hat, new[] { ((string)null, 0, 5, 0f), ("Cap", 100, 20, 0.1f), ("Helmet", 300, 40, 0.3f) }),
            armorPart("Vizor", ArmorType.Vizor, new[] { ((string)null, 0, 5, 0f), ("Mask", 120, 15, 0.15f) }),
            armorPart("Shield", ArmorType.Shield, new[] { ((string)null, 0, 5, 0f), ("Buckler", 200, 50, 0.3f), ("TowerShield", 500, 90, 0.5f) })
        };
        // torse is the first slot, Torse.
        armorController.torse = armorController.armor[0];

        // Cameras.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        // The blur effect starts disabled.
        camera.AddComponent<BlurOptimized>().enabled = false;
        var follow = camera.AddComponent<FollowIzometr>();
        follow.transformtomove = hero.transform;
        follow.height = 6;
        follow.distance = 10;
        follow.widht = -6;
        var radarCamera = Obj("RadarCamera");
        // The radar camera's orthographic size is 10.
        radarCamera.AddComponent<Camera>().orthographicSize = 10;
        radarCamera.AddComponent<radar>();

        // The game screen.
        var canvas = Obj("Canvas").transform;
        var screen = Obj("GameScreen", canvas).transform;
        player.healthBar = Picture("HeroHealthBar", screen);
        player.enegryBar = Picture("HeroEnergyBar", screen);
        player.immunityBar = Picture("ImmunityBar", screen);
        // The hero's armour bar has 30 cells.
        player.armorBar = Cells("ArmorBar", screen, 30);
        player.thieveObj = Obj("ThievePanel", screen, active: false);
        player.thieveBar = Picture("ThieveBar", player.thieveObj.transform);
        player.smokeAmountText = Label("SmokeAmount", screen);
        player.potionAmountText = Label("PotionAmount", screen);
        player.joy = Obj("Joystick", screen).AddComponent<Joystick>();
        shop.gameMoneyText = Label("GameMoney", screen);
        game.TextScores = Label("TextScores", screen);
        missions.missionName = Label("MissionName", screen);
        missions.anountKilledText = Label("MissionProgress", screen);
        missions.story = Label("StoryPanel", screen, "STORY").gameObject;
        missions.survive = Label("SurvivePanel", screen, "SURVIVAL").gameObject;
        Label("LootText", screen).gameObject.AddComponent<LootDisplay>();
        var attack = Press("btnAttack", screen, player.AttackF);
        Press("btnSmoke", screen, player.throwSmoke);
        Press("btnPotion", screen, player.drinkPotion);
        // The click sound plays before the game pauses.
        Press("btnPause", screen, () => game.SoundPlay("ClickSound"), () => game.ButtonPause(true));
        var attackCollider = model.AddComponent<attackCollider>();
        attackCollider.pl = player;
        attackCollider.btnAttack = attack;
        attackCollider.potion = Obj("PotionBottle", hero.transform, active: false);

        var ui = Obj("UIController").AddComponent<UIController>();
        ui.gameScreen = screen.gameObject;
        ui.healthPackScreen = Obj("HealthPackScreen", canvas, active: false);
        ui.healthPackScreenBar = Picture("HealthPackBar", ui.healthPackScreen.transform);

        // Popups.
        var pause = game.PopupPause = Obj("PopupPause", canvas, active: false);
        Press("btnResume", pause.transform, () => game.ButtonPause(false));
        Press("btnStory", pause.transform, () => shop.SelectMod(0));
        Press("btnSurvival", pause.transform, () => shop.SelectMod(1));
        var win = game.PopupWin = Obj("PopupWin", canvas, active: false);
        game.StarsEnabled = Stars("StarOn", win.transform);
        game.StarsDisabled = Stars("StarOff", win.transform);
        game.winText = Label("WinText", win.transform);
        game.goldEarnedText = Label("GoldEarned", win.transform);
        Press("btnNextLevel", win.transform, game.ButtonNextLevel);
        // The lose popup is shared by the game manager and the player.
        var lose = game.PopupLose = player.loseWindow = Obj("PopupLose", canvas, active: false);
        Label("LoseText", lose.transform, "YOU DIED. LeftShift: new life");
        var showHide = Obj("PopupButtons").AddComponent<ShowHide>();
        // Restart and main menu sit on the canvas itself, apart from the three popups handed to
        // ShowHide.
        showHide.menu = new[] { pause, win, lose };
        showHide.btn1 = Press("btnRestart", canvas, game.ButtonRestart).gameObject;
        showHide.btn2 = Press("btnMainMenu", canvas, game.ButtonMainMenu).gameObject;

        // The weapon shop.
        var shopPopup = game.PopupShop = Obj("PopupShop", canvas, active: false);
        var s = shopPopup.transform;
        // Opening runs, in order: show the popup, ButtonShop, OpenShop, ActiveShop; closing runs
        // ActiveShop, CloseShop, hides the popup and unpauses.
        Press("btnShop", screen, () => shopPopup.SetActive(true), game.ButtonShop, shop.OpenShop, shop.ActiveShop);
        Press("btnShopClose", s, shop.ActiveShop, shop.CloseShop, () => shopPopup.SetActive(false), () => game.ButtonPause(false));
        shop.shopMoneyText = Label("ShopMoney", s);
        shop.wpImage = Picture("WeaponImage", s);
        shop.wpPriceText = Label("WeaponPrice", s);
        shop.moneyIcon = Picture("MoneyIcon", s);
        shop.damageInfo = Label("DamageInfo", s);
        // The damage bar has 40 cells, against 30 for the armour bars.
        shop.damageBar = Cells("DamageBar", s, 40);
        Press("btnWeaponPrev", s, () => shop.ChangeWeapon(-1));
        Press("btnWeaponNext", s, () => shop.ChangeWeapon(1));
        // btnBuy holds the Text inside the buy button, not the Button.
        shop.btnBuy = Label("BuyWeaponText", Press("btnBuyWeapon", s, shop.BuyWeapon).transform);
        shop.hpImageBar = Picture("HealthLevel", s);
        shop.hpPriceText = Label("HealthPrice", s);
        // UpgradeStat takes 0 for health, 1 for stamina and 2 for damage; BuyItem takes 0 for a
        // potion and 1 for a smoke bomb.
        shop.btnUpgradeHeath = Label("UpgradeHealthText", Press("btnUpgradeHealth", s, () => shop.UpgradeStat(0)).transform);
        shop.stImageBar = Picture("StaminaLevel", s);
        shop.stPriceText = Label("StaminaPrice", s);
        shop.btnUpgradeStamina = Label("UpgradeStaminaText", Press("btnUpgradeStamina", s, () => shop.UpgradeStat(1)).transform);
        shop.dmImageBar = Picture("DamageLevel", s);
        shop.dmPriceText = Label("DamagePrice", s);
        shop.btnUpgradeDamage = Label("UpgradeDamageText", Press("btnUpgradeDamage", s, () => shop.UpgradeStat(2)).transform);
        shop.healthPotionAmount = Label("PotionCount", s);
        shop.smokeBombAmount = Label("SmokeCount", s);
        Press("btnBuyPotion", s, () => shop.BuyItem(0));
        Press("btnBuySmoke", s, () => shop.BuyItem(1));

        // The armour shop.
        var armorPanel = Obj("ArmorShopPanel", canvas, active: false);
        var armorShop = armorPanel.AddComponent<ArmorShop>();
        Press("btnArmorShop", screen, () => armorPanel.SetActive(true));
        Press("btnArmorShopClose", armorPanel.transform, () => armorPanel.SetActive(false));
        armorShop.mainBar = Cells("ArmorShopBar", armorPanel.transform, 30);
        // A second 30-cell bar is nested inside the main bar, so it sits among the main bar's
        // cells.
        Cells("ArmorShopBarSmall", armorShop.mainBar.transform, 30);
        // Four entries, one for each armour slot.
        armorShop.buyTexts = new Text[4];
        armorShop.boughtTexts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Each lambda needs its own copy of the index; capturing i directly would give every
            // button the value 4 left after the loop.
            int part = i;
            // Button names come from the slot objects: Torse gives btnBuyTorse, BuyTorseText,
            // BoughtTorse, btnNextTorse and btnPrevTorse.
            string name = armorController.armor[i].name;
            armorShop.buyTexts[i] = Label("Buy" + name + "Text", Press("btnBuy" + name, armorPanel.transform, () => armorShop.BuyItem(part)).transform);
            armorShop.boughtTexts[i] = Label("Bought" + name, armorPanel.transform);
            Press("btnNext" + name, armorPanel.transform, () => armorShop.NextItem(part));
            Press("btnPrev" + name, armorPanel.transform, () => armorShop.PrevItem(part));
        }
    }
}
