/*
 * The game's two scenes, "suburbScene" and "menu", built from the project's own classes and wired as the
 * scripts expect, with values set as the engine's inspector would. Art and sounds are blank placeholders.
 * GUI buttons at 800 x 480: pause_btn (760, 440), resume_btn (400, 300), quit_btn (400, 180), the touch buttons
 * jump_btn (720, 100) and toot_btn (600, 100); a backdrop behind the shown buttons and in front of the hidden ones.
 */
using System.Collections.Generic;
using System.Reflection;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene by creating objects in code and recording each one by name, so commands can
/// reach objects even while they are inactive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keyed by object name; Make overwrites on a repeated name, so Find returns the last object
    /// made with it.
    /// </summary>
    static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

    /// <summary>
    /// AudioM looks clips up by name, so these are the names scripts must pass to it; the order
    /// plays no part.
    /// </summary>
    static readonly string[] Sounds =
    {
        "hit", "attack", "jump", "game_over", "level_up", "event", "train_horn", "shot", "man_hit", "man_hit2", "coin", "crash"
    };

    /// <summary>
    /// Mission goals 1 to 30, as TaskController.Awake counts them.
    /// </summary>
    static readonly string[] Goals =
    {
        "Free play", "Ram 15 coins", "Kick 3 cats", "Find 1 mushroom", "Break 5 lamps", "Knock down 3 geeks", "Ram 20 coins",
        "Kill 9 with the bazooka", "Knock down 2 hippies", "Break 30 gravestones", "Knock down 1 zombie", "Ram 10 bins",
        "Knock down 7 emos", "Find 2 mushrooms", "Knock down 2 geeks", "Break 5 hydrants", "Ram 10 coins",
        "Fire the bazooka 10 times", "Knock down 15 old men", "Ram 10 flower beds", "Knock down King Kong",
        "Break 5 umbrellas", "Knock down 5 workers", "Kick 20 people", "Find 3 mushrooms", "Knock down 5 firemen",
        "Ram 30 coins", "Kick 30 people", "Knock down 3 bodybuilders", "Break 10 traffic lights", "Knock down Godzilla"
    };

    /// <summary>
    /// Must run before the first scene is loaded, as Program does; each name is tied to the method
    /// that builds that scene.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("suburbScene", Suburb);
        SceneManager.Register("menu", Menu);
    }

    /// <summary>
    /// A built object by name, active or not, while it stands.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject go;
        // A destroyed object compares equal to null, so a name whose object is gone returns null
        // even though it is still a key in built.
        return built.TryGetValue(name, out go) && go != null ? go : null;
    }

    static void Suburb()
    {
        // Clearing first drops the previous scene's names, so Find cannot return an object from a
        // scene that is no longer loaded.
        built.Clear();
        Make("PlayerData").AddComponent<PlayerData>();
        // A sphere of radius 10000 centred 10000 below has its top at y = 0 and is nearly flat
        // across the play area.
        Make("Ground", 0, -10000, 0).AddComponent<SphereCollider>().radius = 10000;
        // The grass sphere's top is at (0, 0.1, 60); it rises above the ground only within about
        // 14.1 units of that point, and at the origin its surface is about 1.7 below the ground.
        GameObject grass = Make("Grass", 0, -999.9f, 60);
        grass.layer = 8;
        grass.AddComponent<SphereCollider>().radius = 1000;

        AudioM audio = Make("Audio").AddComponent<AudioM>();
        audio.gameObject.AddComponent<AudioSource>();
        audio.clips = new AudioClip[Sounds.Length];
        // One blank clip for each sound name, in the same order.
        for (int i = 0; i < Sounds.Length; i++)
        {
            audio.clips[i] = Clip(Sounds[i]);
        }
        URLsManager urls = Make("URLs").AddComponent<URLsManager>();
        urls.gameURL = "https://example.com/goat";
        urls.freeGamesURL = "https://example.com/free-games";

        // The goat.
        GameObject player = Make("PLAYER", 0, 0.5f, 0, null, "Player");
        player.AddComponent<CharacterController>().radius = 0.5f;
        player.AddComponent<AudioSource>();
        // A trigger sphere of radius 1.5, three times the controller's radius, so it overlaps
        // objects before the goat's body touches them.
        SphereCollider reach = player.AddComponent<SphereCollider>();
        reach.radius = 1.5f;
        reach.isTrigger = true;
        Rigidbody body = player.AddComponent<Rigidbody>();
        // Kinematic and without gravity, the body is not moved by physics; it gives the goat's
        // trigger sphere a rigidbody for contact events.
        body.isKinematic = true;
        body.useGravity = false;
        Char_TP goat = player.AddComponent<Char_TP>();
        goat.walk = Clip("grass_walk");
        goat.betonWalk = Clip("beton_walk");
        goat.gravityForce = 1;
        goat.speedMove = 6;
        goat.speedRotation = 90;
        goat.jumpTime = 20;
        goat.jumpSpeed = 0.25f;
        goat.stepsVolume = 1;
        goat.plAnimator = Make("GOAT", 0, 0.5f, 0, player).AddComponent<Animator>();
        ObjectPhysics physics = player.AddComponent<ObjectPhysics>();
        physics.deathA = Clip("bump");
        // Make sets the world position before parenting, so the camera at (0, 2, -4) starts 1.5
        // above and 4 behind the player at (0, 0.5, 0).
        Make("Main Camera", 0, 2, -4, player).AddComponent<MainCam>();
        Make("Marker", 0, 100, 0, player).AddComponent<iAmYourMarck>();
        GameObject arrow = Make("Arrow", 0, 2.5f, 0, player);

        // The bazooka points its up axis forward; the fire button calls Shot.
        GameObject bazooka = Make("Bazooka", 0, 1.5f, 0.5f, player);
        bazooka.transform.rotation = Quaternion.Euler(90, 0, 0);
        Shooter shooter = bazooka.AddComponent<Shooter>();
        // The muzzle is 0.7 ahead of the bazooka's z of 0.5, at the same height.
        shooter.gunMuzzle = Make("Muzzle", 0, 1.5f, 1.2f, bazooka);
        shooter.soundOnShot = "shot";
        shooter.projectile = Prefab("Projectile", "Projectile");
        SphereCollider shell = shooter.projectile.AddComponent<SphereCollider>();
        shell.radius = 0.3f;
        // Without gravity, a fired shell does not drop.
        shooter.projectile.AddComponent<Rigidbody>().useGravity = false;
        GameObject explosion = Prefab("Explosion");
        explosion.AddComponent<AudioSource>();
        explosion.AddComponent<Del>().deathA = Clip("explosion");
        // The target sits at the bazooka's height of 1.5, 12.8 ahead of the muzzle along z.
        TargetBehavior target = Make("Target", 0, 1.5f, 14).AddComponent<TargetBehavior>();
        target.gameObject.AddComponent<SphereCollider>().radius = 1;
        target.explosionPrefab = explosion;

        // The HUD: GUI camera, 3D buttons, bars, texts and menus.
        Camera gui = Make("GUICamera", 0, 1000, -20).AddComponent<Camera>();
        // An orthographic size of 5 makes the GUI view 10 units tall, which is where Button3D's
        // scale of 10 / Screen.height comes from.
        gui.orthographicSize = 5;
        Control control = Make("Control").AddComponent<Control>();
        control.gameObject.AddComponent<AudioSource>();
        control.GUICam = gui;
        control.Butt = Clip("button");
        control.Toot = Clip("toot");
        control.char_TP = goat;
        control.soundOnHit = "hit";
        control.soundOnAttack = "attack";
        control.soundOnJump = "jump";
        // Shown buttons sit at z 0, and the hidden resume and quit buttons at z 3.
        Button3D("pause_btn", 760, 440, 0, true);
        control.resume = Button3D("resume_btn", 400, 300, 3, false);
        control.quit = Button3D("quit_btn", 400, 180, 3, false);
        Button3D("jump_btn", 720, 100, 0, true);
        Button3D("toot_btn", 600, 100, 0, true);
        // A sphere of radius 100 centred at z 101.5 has its near face at z 1.5, between the shown
        // buttons at z 0 and the hidden ones at z 3.
        Make("Backdrop", 0, 1000, 101.5f).AddComponent<SphereCollider>().radius = 100;
        // The stick starts 5 to the left of and 2 below the GUI camera's position.
        control.joystick1 = Make("joystick1", -5, 998, 0, gui.gameObject);
        ScreenFader fader = Make("Fader").AddComponent<ScreenFader>();
        fader.screen = fader.gameObject.AddComponent<SpriteRenderer>();
        // The fader starts fully transparent.
        fader.screen.color = Color.clear;
        control.screenFader = fader;
        // These indicator fields are non-public, so Set writes them by reflection.
        Set(control, "healthIndicator", Bar("HealthBar"));
        Set(control, "satietyIndicator", Bar("SatietyBar"));
        Set(control, "energyIndicator", Bar("EnergyBar"));
        control.coinsText = Label("Coins");
        control.ammoText = Label("Ammo");
        control.bazooka = bazooka;
        control.bazookaButton = Make("FireButton");
        control.LevelUp = Panel("LevelUp", "");
        // Panel has already made LevelUpText inside the inactive LevelUp panel, so Scenes.Find
        // returns it where GameObject.Find would not.
        control.LevelUpText = Find("LevelUpText").GetComponent<Text>();
        control.tutorial = Panel("Tutorial", "Drag to walk, Space to jump, hit people and ram things");
        control.LoseMenu = Panel("LoseMenu", "You lose");
        control.LoseMenu2 = Panel("LoseMenu2", "Time is up");
        Make("Joystick").AddComponent<JoystickTest>();
        TextManager textManager = Make("TextManager").AddComponent<TextManager>();
        Set(textManager, "textMessage", Label("Message"));

        // The game controller, its missions, pool and bots.
        GameObject game = Make("GameController");
        MainConroller main = game.AddComponent<MainConroller>();
        main.player = player;
        // The WinScreen component goes on the inactive panel, and its reward label is made as a
        // child of that panel.
        WinScreen win = Panel("WinScreen", "Mission complete").AddComponent<WinScreen>();
        win.rewardText = Label("Reward", win.gameObject);
        main.winMenu = win;
        TaskController task = Make("Task").AddComponent<TaskController>();
        task.GetComponent<SphereCollider>().isTrigger = true;
        task.progressText = Label("Progress");
        task.win_screen = win;
        task.lose_screen = control.LoseMenu;
        task.textManager = textManager;
        task.arrow = arrow.transform;
        // Arrays of 31 give slots 0 to 30, one for each entry in Goals; only mission 1 gets a
        // zone, at (0, 0.5, 20) with radius 5, and every other position stays null.
        task.positions = new Transform[31];
        task.positions[1] = Make("Zone1", 0, 0.5f, 20).transform;
        task.radiuses = new float[31];
        task.radiuses[1] = 5;
        task.rewards = new int[31];
        task.special_names = new string[31];
        task.descriptions = Goals;
        // Rewards grow with the index: mission 0 pays 0, mission 5 pays 500 and mission 30 pays
        // 3000.
        for (int i = 0; i <= 30; i++)
        {
            task.rewards[i] = 100 * i;
            task.special_names[i] = "Mission " + i;
        }
        main.taskController = task;
        MonoPull pull = Make("Pool").AddComponent<MonoPull>();
        pull.count = 3;
        GameObject popup = Prefab("Popup");
        popup.AddComponent<InGamePopup>().textMesh = popup.AddComponent<TextMesh>();
        // Tagged Bot and made a trigger; its ManAI item type is Dog.
        GameObject dog = Prefab("Dog", "Bot");
        SphereCollider dogBody = dog.AddComponent<SphereCollider>();
        dogBody.radius = 0.5f;
        dogBody.isTrigger = true;
        dog.AddComponent<ManAI>().itemType = ItemType.Dog;
        // BotController pops with BotType.Dog.ToString(), which is "Dog", the same as this
        // prefab's name.
        pull.prefabs = new[] { popup, dog };
        main.pull = pull;
        BotController bots = Make("Bots").AddComponent<BotController>();
        // One spawn point paired with one bot type, by index.
        bots.spawnPoints = new[] { Make("DogSpawn", -10, 0.5f, 10).transform };
        bots.botTypes = new[] { BotType.Dog };
        main.botController = bots;

        Timer timer = Make("Timer").AddComponent<Timer>();
        timer.timerText = Label("TimerText", timer.gameObject);
        timer.levels = new[] { 2, 7 };
        timer.time = new[] { 60f, 90f };
        StatisticBox stats = Make("Stats").AddComponent<StatisticBox>();
        stats.level = Label("StatLevel", stats.gameObject);
        stats.health = Label("StatHealth", stats.gameObject);
        stats.energy = Label("StatEnergy", stats.gameObject);
        stats.hunger = Label("StatSatiety", stats.gameObject);
        stats.mission = Label("StatMission", stats.gameObject);

        // People on paths, hidden far from the goat.
        Optimiser people = Make("People").AddComponent<Optimiser>();
        people.player = player.transform;
        PeopleAI man = Person("Man", -1.5f, 16, people.gameObject).AddComponent<PeopleAI>();
        // The path's first point is the man's own spot, (-1.5, 16), followed by (-1.5, -16) and
        // (-10, -16).
        man.path = Path("Path1", -1.5f, 16, -1.5f, -16, -10, -16);
        man.agent = man.gameObject.AddComponent<NavMeshAgent>();
        man.agent.speed = 2;
        man.soundOnHit = "man_hit";
        man.soundOnHit2 = "man_hit2";
        man.manItemType = ItemType.Geek;
        OptimizerSimple walkers = Make("Walkers").AddComponent<OptimizerSimple>();
        walkers.player = player.transform;
        PeopleAISimple walker = Person("Walker", 1.5f, -3, walkers.gameObject).AddComponent<PeopleAISimple>();
        // The walker's path likewise starts where it stands, (1.5, -3), then goes to (1.5, 8) and
        // (6, 8).
        walker.path = Path("Path2", 1.5f, -3, 1.5f, 8, 6, 8);
        walker.SoundOnHit = "man_hit";
        walker.soundOnHit2 = "man_hit2";
        Make("Hide").AddComponent<Hide>();

        // Items to ram, put back later; a broken bench and a fallen lamp that come back.
        Item("Coin1", 0, 4, ItemType.Coin, 10, "coin");
        Item("Coin2", 6, 0, ItemType.Coin, 10, "coin");
        // Coin3 to Coin17 make a row at z -30 from x -14 to 14, 2 apart; with Coin1 and Coin2 that
        // makes 17 coins.
        for (int i = 0; i < 15; i++)
        {
            Item("Coin" + (i + 3), -14 + 2 * i, -30, ItemType.Coin, 10, "coin");
        }
        // The mushroom uses the coin sound.
        Item("Mushroom", 0, 8, ItemType.Mushroom, 50, "coin");
        Item("Bench", -4, 0, ItemType.Bench, 20, "");
        // BenchPrefab and LampPrefab are made like any other item at (0, 0.5, 0) and registered
        // under the names Bench and Lamp, the names the objname fields below use.
        Resources.Register("Bench", Item("BenchPrefab", 0, 0, ItemType.Bench, 20, ""));
        Resources.Register("Lamp", Item("LampPrefab", 0, 0, ItemType.Lamp, 20, ""));
        Respavn respawn = Make("BrokenBench", -8, 0.5f, 0).AddComponent<Respavn>();
        respawn.objname = "Bench";
        // Each one returns to the spot where it was made.
        respawn.reP = new Vector3(-8, 0.5f, 0);
        Restart restart = Make("FallenLamp", 8, 0.5f, 0).AddComponent<Restart>();
        restart.objname = "Lamp";
        restart.reP = new Vector3(8, 0.5f, 0);

        // Traffic: four linked nodes and a car on them; the train on its route.
        GameObject[] nodes = new GameObject[4];
        // Node1 to Node4 are the corners of a 20 by 20 square: (20, 20), (20, 40), (40, 40) and
        // (40, 20).
        float[] nx = { 20, 20, 40, 40 }, nz = { 20, 40, 40, 20 };
        for (int i = 0; i < 4; i++)
        {
            nodes[i] = Make("Node" + (i + 1), nx[i], 0.5f, nz[i], null, "Node");
            nodes[i].AddComponent<SphereCollider>().radius = 0.5f;
            WaypointNew node = nodes[i].AddComponent<WaypointNew>();
            node.possibleNodes = new GameObject[4];
            // Each node gets four empty link slots and a search range of 25; adjacent corners are
            // 20 apart and diagonal ones about 28.3.
            node.searchRange = 25;
        }
        // The car starts behind Node1, off the lines between nodes, so its body does not cut the nodes' links.
        CarAI car = Make("Car", 20, 0.5f, 17).AddComponent<CarAI>();
        car.speed = 8;
        // nodes[1] is Node2 at (20, 40), so the car's first target lies 23 ahead of it along z,
        // about 2.9 seconds at speed 8.
        car.startNode = nodes[1];
        // The car's body is a child trigger tagged Car, with a radius of 1.5.
        Trigger(Make("CarBody", 20, 0.5f, 17, car.gameObject, "Car"), 1.5f);
        Train train = Make("Train", -30, 1, -60, null, "Train").AddComponent<Train>();
        Trigger(train.gameObject, 2);
        // Five points along x = -30, 40 apart from z -60 to 100; the train starts on the first
        // one.
        train.path = Path("TrainPath", -30, -60, -30, -20, -30, 20, -30, 60, -30, 100);
        // GetComponentsInChildren includes the parent's own transform, so TrainPath itself gets a
        // GizmoPoint along with its five points.
        foreach (Transform point in train.path.GetComponentsInChildren<Transform>())
        {
            point.gameObject.AddComponent<GizmoPoint>();
        }
        train.speed = 10;
        // The wagons trail 6 and 12 behind the train along z; they are not made children of it.
        train.childs = new[] { Make("Wagon1", -30, 1, -66).transform, Make("Wagon2", -30, 1, -72).transform };
        SlowDownTrain slow = Make("SlowDown").AddComponent<SlowDownTrain>();
        slow.train = train;
        slow.levelNumber = 4;
        SetInactiveOnLevel off = Make("LevelSwitch").AddComponent<SetInactiveOnLevel>();
        off.makeMeInactive = Make("RoadBlock", -20, 0.5f, 20);
        off.levelNumber = 2;

        // Water, a trap, a mailbox that clangs, an always-attacking bin.
        Trigger(Make("Water", -10, 0, -10, null, "Water"), 3);
        // Trigger returns the collider, whose object is the trap, so lovushka is added to the
        // trap.
        Trigger(Make("Trap", 10, 0.5f, -10), 1.5f).gameObject.AddComponent<lovushka>();
        GameObject mailbox = Make("Mailbox", 5, 0.5f, -5);
        Trigger(mailbox, 1);
        mailbox.AddComponent<AudioSource>();
        mailbox.AddComponent<ObjHit>().deathA = Clip("mailbox");
        // The Animator is added before Trash, on the same object.
        Make("TrashBin", 8, 0, 8).AddComponent<Animator>().gameObject.AddComponent<Trash>();
    }

    static void Menu()
    {
        // The menu starts from an empty record too, so names from the suburb scene do not linger.
        built.Clear();
        Make("PlayerData").AddComponent<PlayerData>();
        UpgradeBox upgrades = Make("Upgrades").AddComponent<UpgradeBox>();
        upgrades.Earn = Make("EarnButton").AddComponent<Button>();
        upgrades.healthGoldButton = Make("HealthButton");
        upgrades.energyGoldButton = Make("EnergyButton");
        upgrades.hungerGoldButton = Make("HungerButton");
        // Each price label is made as a child of its own button.
        upgrades.healthGold = Label("HealthPrice", upgrades.healthGoldButton);
        upgrades.energyGold = Label("EnergyPrice", upgrades.energyGoldButton);
        upgrades.hungerGold = Label("HungerPrice", upgrades.hungerGoldButton);
        upgrades.coinText = Label("MenuCoins");
        upgrades.heaSl = Make("HealthFill").AddComponent<Image>();
        upgrades.enSl = Make("EnergyFill").AddComponent<Image>();
        upgrades.hunSl = Make("HungerFill").AddComponent<Image>();

        RateUsManager rate = Make("RateUs").AddComponent<RateUsManager>();
        rate.rateUsURL = "https://example.com/goat/rate";
        rate.feedbackEmail = "feedback@example.com";
        rate.rateUsWindows = Make("RatingWindows");
        StarsManager stars = Make("Stars", 0, 0, 0, rate.rateUsWindows).AddComponent<StarsManager>();
        stars.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            stars.stars[i] = Make("Star" + (i + 1), 0, 0, 0, stars.gameObject);
            stars.stars[i].AddComponent<Image>();
        }
        Make("RateButton", 0, 0, 0, rate.rateUsWindows).AddComponent<ButtonRateUs>();
        Make("EmailButton", 0, 0, 0, rate.rateUsWindows).AddComponent<ButtonSendEmail>();
        Make("CloseButton", 0, 0, 0, rate.rateUsWindows).AddComponent<ButtonClose>();
        // The rating windows are switched off only after all their children are made, so each
        // child is in built and hidden along with the parent.
        rate.rateUsWindows.SetActive(false);
        ButtonShowRatingWindows show = Make("ShowRating").AddComponent<ButtonShowRatingWindows>();
        show.text = show.gameObject.AddComponent<Text>();
        // Overlay gets an Image and a GraphicIgnoreRaycast on the same object.
        Make("Overlay").AddComponent<Image>().gameObject.AddComponent<GraphicIgnoreRaycast>();
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        // The world position is set before parenting, and setting transform.parent keeps world
        // position, so x, y and z are always world coordinates, never offsets from the parent.
        go.transform.position = new Vector3(x, y, z);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        // Every object made here is recorded, active or not.
        built[name] = go;
        return go;
    }

    /// <summary>
    /// A prefab: kept out of the scene, handed out by Resources and copied by Instantiate.
    /// </summary>
    static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = Make(name, 0, 0, 0, null, tag);
        // Besides being recorded in built, the object is registered with Resources under its own
        // name.
        Resources.Register(name, go);
        return go;
    }

    static AudioClip Clip(string name)
    {
        // Each clip is blank apart from its name, which is all that name lookups need.
        return new AudioClip { name = name };
    }

    static SphereCollider Trigger(GameObject go, float radius)
    {
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        return c;
    }

    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are searched; a wrong field name gives GetField null and
        // the build stops with an exception.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    static Text Label(string name, GameObject parent = null)
    {
        return Make(name, 0, 0, 0, parent).AddComponent<Text>();
    }

    /// <summary>
    /// An inactive panel with one line of text.
    /// </summary>
    static GameObject Panel(string name, string text)
    {
        GameObject panel = Make(name);
        // The label is made while the panel is still active, and the panel is switched off
        // afterwards, which hides the label with it.
        Label(name + "Text", panel).text = text;
        panel.SetActive(false);
        return panel;
    }

    static Indicator Bar(string name)
    {
        Indicator bar = Make(name).AddComponent<Indicator>();
        bar.bar = bar.gameObject.AddComponent<Image>();
        return bar;
    }

    /// <summary>
    /// A 3D button under the GUI camera at a screen point.
    /// </summary>
    static GameObject Button3D(string name, float sx, float sy, float z, bool shown)
    {
        // k turns pixels into world units. On 800 x 480 it is 10/480, so pause_btn at (760, 440)
        // lands at x (760 - 400) * k = 7.5 and y 1000 + (440 - 240) * k, about 1004.17.
        float k = 10f / Screen.height;
        GameObject button = Make(name, (sx - Screen.width / 2) * k, 1000 + (sy - Screen.height / 2) * k, z);
        // A radius of 0.5 is one unit across, 48 pixels on a screen 480 high.
        button.AddComponent<SphereCollider>().radius = 0.5f;
        // shown only switches the renderer; the collider exists either way.
        button.AddComponent<Renderer>().enabled = shown;
        return button;
    }

    static Transform Path(string name, params float[] xz)
    {
        GameObject path = Make(name);
        // Numbers are read as x, z pairs at a height of 0.5; Path1's six numbers give Path1_0 to
        // Path1_2, made as children in order.
        for (int i = 0; i < xz.Length; i += 2)
        {
            Make(name + "_" + i / 2, xz[i], 0.5f, xz[i + 1], path);
        }
        return path.transform;
    }

    static GameObject Person(string name, float x, float z, GameObject parent)
    {
        // People are tagged Men, and each has a trigger sphere of radius 0.5.
        GameObject person = Make(name, x, 0.5f, z, parent, "Men");
        Trigger(person, 0.5f);
        person.AddComponent<Animator>();
        person.AddComponent<AudioSource>();
        person.AddComponent<Rigidbody>().isKinematic = true;
        ItemInfo info = person.AddComponent<ItemInfo>();
        info.scores = 10;
        // Every person gets 10 scores and the Man item type in its ItemInfo, whatever its AI
        // component sets.
        info.itemType = ItemType.Man;
        return person;
    }

    static GameObject Item(string name, float x, float z, ItemType type, int scores, string sound)
    {
        // Items are tagged IsDynamic, sit at a height of 0.5 and carry an ItemRegeneration.
        GameObject item = Make(name, x, 0.5f, z, null, "IsDynamic");
        item.AddComponent<SphereCollider>().radius = 0.5f;
        ItemInfo info = item.AddComponent<ItemInfo>();
        info.itemType = type;
        info.scores = scores;
        info.soundOnHit = sound;
        item.AddComponent<ItemRegeneration>();
        return item;
    }
}
