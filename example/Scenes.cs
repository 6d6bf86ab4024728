// The scenes, built in code the way the engine's scene files would lay them out. Missing art
// (meshes, textures, clips, sounds, materials) is a blank placeholder object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code when Host.Load runs its builder, after the objects that are not kept
/// have been removed. Awake for the components added here runs only after the builder returns, so
/// the fields each With sets are already in place. Level turns a map of characters into tiles,
/// actors and pickups, and passes shared objects between them, such as the objective, the survivor
/// template and the message canvas.
/// </summary>
public static class Scenes
{
    /// <summary>A character a tile: # wall, . floor, P player, T tutorial, O oxygen, N nitro,
    /// A antidote, M medipack, S survivor, C cloud, W slow zone, L alarm button, r rallying point,
    /// E exit door, Z zombie with its goal z, H hunter zombie with its goal h.</summary>
    public static readonly string[] level1 =
    {
        "###############",
        "#PT.O.N.M.S...#",
        "#.###########A#",
        "#.#Z.....z#.r.#",
        "#.#.#######r#.#",
        "#.#H.....h..#.#",
        "#.###########.#",
        "#E.C.W.L......#",
        "###############",
    };

    /// <summary>
    /// Uses the same key as level1 but has no S, Z, H, O, N, A, C, W or L, so Level builds no
    /// survivors, zombies or those pickups, and the medipack is the only collectible.
    /// </summary>
    public static readonly string[] level2 =
    {
        "#######",
        "#PT.M.#",
        "#.###.#",
        "#E....#",
        "#######",
    };

    /// <summary>Registers the scenes in build order and loads the first.</summary>
    public static void Start()
    {
        // Clears any earlier registrations and objects first, so the scene indices below start
        // from zero again.
        Host.Reset();
        // Indices follow the order of registration: Splash 0, Menu 1, Level1 2, Level2 3, Win 4,
        // Loss 5. Program's Host.Load(0) therefore opens Splash.
        Host.Register("Splash", Splash);
        Host.Register("Menu", Menu);
        Host.Register("Level1", () => Level(level1));
        Host.Register("Level2", () => Level(level2));
        // Win and Loss build the same single object and differ only in the name passed to
        // sceneLoaded and shown by Describe.
        Host.Register("Win", () => Make("AnyKey").AddComponent<StartLevel>());
        Host.Register("Loss", () => Make("AnyKey").AddComponent<StartLevel>());
    }

    /// <summary>
    /// x and y are local to parent, or world coordinates when parent is null; z is always 0 here.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Adds the component and runs the setter at once, then returns the component so that calls can
    /// chain through its gameObject.
    /// </summary>
    private static T With<T>(this GameObject go, Action<T> set) where T : Component
    {
        var c = go.AddComponent<T>();
        set(c);
        return c;
    }

    /// <summary>
    /// Adds a square trigger of side size centred on the object. Host finds an overlap when the
    /// centres are closer than half the summed sides on both axes, so a 0.8 player and a 0.5 pickup
    /// touch within 0.65 units.
    /// </summary>
    private static Collider2D Box(this GameObject go, float size) => go.With<Collider2D>(c => c.size = new Vector2(size, size));

    /// <summary>
    /// The indexer creates each named state, so every listed clip exists with its length. The first
    /// clip listed is the one Play and autoplay start, and an infinite length makes it loop.
    /// </summary>
    private static Animation Clips(this GameObject go, params (string clip, float length)[] clips)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var (clip, length) in clips) animation[clip].length = length;
        return animation;
    }

    private static void Splash()
    {
        // The level names given here are names registered in Start.
        Make("LevelHandler").With<LevelHandler>(h =>
        {
            h.levels = new[] { "Menu", "Level1", "Level2" };
            h.winScreen = "Win";
            h.lossScreen = "Loss";
        });
        var logo = Make("Logo");
        // The logo begins at alpha 0. GAFade is given this same SpriteRenderer, and Describe
        // prints its alpha on the Splash line.
        var sprite = logo.With<SpriteRenderer>(s => s.color = new Color(1, 1, 1, 0));
        logo.With<GAFade>(f => f.sprite = sprite);
    }

    /// <summary>
    /// Makes one Text entry per name, stacked one unit apart: the entry at index i sits at local
    /// (0, -i), so Credits, the second, is at (0, -1).
    /// </summary>
    private static GameObject[] Entries(Transform panel, params string[] names) =>
        names.Select((n, i) => { var e = Make(n, panel, 0, -i); e.AddComponent<Text>(); return e; }).ToArray();

    /// <summary>The level and credits panels come first, so they take their Update before the main
    /// panel's: a Submit that opens one is not seen by it in the same frame.</summary>
    private static void Menu()
    {
        var levels = Make("LevelPanel");
        var credits = Make("CreditsPanel");
        var main = Make("MainPanel");
        var levelEntries = Entries(levels.transform, "Level 1", "Level 2");
        for (int i = 0; i < levelEntries.Length; i++)
        {
            // Levels are numbered from one, so the first entry, Level 1, gets 1.
            int level = i + 1;
            levelEntries[i].With<StartLevelButton>(b => b.level = level);
        }
        levels.With<RectTransform>(r => r.offsetMax = new Vector2(0, 100));
        levels.With<SelectLevel>(s =>
        {
            s.main = main;
            s.elements = levelEntries;
            s.selectedClr = new Color(1, 0.8f, 0); s.unselectedClr = Color.white; s.lockedClr = new Color(0.5f, 0.5f, 0.5f);
            s.lockedHalf = new Color(0.5f, 0.5f, 0.5f, 0.5f); s.halfFadedClr = new Color(1, 1, 1, 0.5f); s.fadedClr = new Color(1, 1, 1, 0);
            // The level and credits panels both start deactivated. Describe checks Select first,
            // then SelectLevel, and falls back to the credits line.
            s.selectedSize = 40; s.unselectedSize = 30; s.timeOut = 0.5f; s.scrollspace = 60; s.deactivated = true;
        });
        var creditTexts = Entries(credits.transform, "Made by the team", "Thanks for playing");
        credits.With<Credits>(c =>
        {
            c.main = main;
            c.texts = creditTexts.Select(t => t.GetComponent<Text>()).ToArray();
            c.deactivated = true;
        });
        var mainEntries = Entries(main.transform, "Play", "Credits", "Exit");
        // Play's MenuSwapButton is paired with the level panel and Credits' button with the
        // credits panel; each is also given the main panel.
        mainEntries[0].With<MenuSwapButton>(b => { b.main = main; b.swap = levels; });
        mainEntries[1].With<MenuSwapButton>(b => { b.main = main; b.swap = credits; });
        mainEntries[2].AddComponent<ExitButton>();
        main.With<Select>(s =>
        {
            s.elements = mainEntries;
            s.selectedClr = new Color(1, 0.8f, 0); s.unselectedClr = Color.white;
            s.selectedSize = 40; s.unselectedSize = 30; s.timeOut = 0.5f;
        });
        var walker = Make("MenuPlayer", null, 7, -3);
        walker.With<MenuPlayerController>(m => m.render = walker.AddComponent<Renderer>());
        var zombie = Make("MenuZombie", null, 5, -3);
        var model = Make("Model", zombie.transform);
        // The zombie keeps its looping Walk clip and its renderer on a child model, which
        // MenuZombieController receives; the walker's renderer sits on its root.
        model.Clips(("Walk", float.PositiveInfinity));
        zombie.With<MenuZombieController>(m => { m.render = model.AddComponent<Renderer>(); m.model = model; });
    }

    private static Texture2D Blank() => new Texture2D(64, 64);
    private static ParticleSystem Particles(string name, Transform parent = null) => Make(name, parent).AddComponent<ParticleSystem>();

    /// <summary>
    /// Makes one survivor at (x, y) tied to objective. Level also calls it once at (0, 0) for the
    /// template that is taken out of the scene.
    /// </summary>
    private static GameObject Survivor(GameObject objective, float x, float y)
    {
        var survivor = Make("Survivor", null, x, y, "HumanM");
        // Walk is listed first, so it is the clip autoplay starts; both clips loop.
        Make("Model", survivor.transform).Clips(("Walk", float.PositiveInfinity), ("Idle", float.PositiveInfinity));
        var sign = Make("Model", Make("SurvivorSign", survivor.transform).transform);
        sign.AddComponent<Renderer>();
        sign.With<SurvivorSignAnimation>(a => { a.amt = 1; a.speed = 3; a.rotSpeed = 90; });
        survivor.With<SurvivorTrigger>(t => { t.objective = objective; t.sound = new AudioClip { name = "rescued" }; });
        // Starts disabled, so Host gives it no Start or Update until something enables it.
        // Describe counts the enabled ones as the chain.
        survivor.With<FollowMovement>(f => { f.speed = 3; f.keepDistance = 1; f.enabled = false; });
        survivor.With<SurvivorSound>(s => s.sound = new AudioClip { name = "help" });
        survivor.Box(0.8f);
        return survivor;
    }

    private static void Level(string[] rows)
    {
        var at = new Dictionary<char, List<Vector2>>();
        for (int row = 0; row < rows.Length; row++)
            for (int x = 0; x < rows[row].Length; x++)
            {
                char c = rows[row][x];
                // Walls get no object at all. Every other character, '.' included, gets a tile and
                // is recorded under its character in row order.
                if (c == '#') continue;
                // Rows run top to bottom but y runs up. In level1, nine rows high, row 0 maps to y
                // 8, so P in row 1, column 1 sits at (1, 7).
                var pos = new Vector2(x, rows.Length - 1 - row);
                Make("Tile", null, pos.x, pos.y, "TILEMAP_FLAG");
                if (!at.ContainsKey(c)) at[c] = new List<Vector2>();
                at[c].Add(pos);
            }
        // Gives no positions for an absent character, so loops over it do nothing.
        IEnumerable<Vector2> All(char c) => at.TryGetValue(c, out var list) ? list : Enumerable.Empty<Vector2>();
        // Added only after every tile exists.
        Make("TileMap").AddComponent<TileMap>();

        // Overlays, ahead of the pause menu so that a key that closes one is not also taken as a
        // pause in the same frame.
        Make("Briefing").With<Canvas>(c => c.enabled = false).gameObject.With<MissionBriefing>(b => b.duration = 1);
        // One hidden canvas is shared by every tutorial trigger.
        var message = Make("TutorialMessage");
        message.With<Canvas>(c => c.enabled = false);
        Make("MessageImage", message.transform).AddComponent<Image>();
        foreach (var p in All('T'))
        {
            var tutorial = Make("Tutorial", null, p.x, p.y);
            tutorial.With<TutorialTrigger>(t => { t.minDuration = 1; t.message = message; });
            tutorial.Box(1);
        }
        // The Resume entry and EscapeSelect share one canvas, hidden at first, with Exit one unit
        // below Resume.
        var pause = Make("PauseMenu");
        var canvas = pause.With<Canvas>(c => c.enabled = false);
        var resume = Make("Resume", pause.transform);
        resume.AddComponent<Text>();
        resume.With<ResumeGame>(r => r.canvas = canvas);
        var exit = Make("Exit", pause.transform, 0, -1);
        exit.AddComponent<Text>();
        exit.AddComponent<ExitToMenu>();
        pause.With<EscapeSelect>(e =>
        {
            e.elements = new[] { resume, exit };
            e.canvas = canvas;
            e.selectedClr = new Color(1, 0.8f, 0); e.unselectedClr = Color.white;
            e.selectedSize = 40; e.unselectedSize = 30; e.timeOut = 0.5f; e.deactivated = true;
        });

        // A map must hold a P, or First throws InvalidOperationException. Only the first P is
        // used.
        var start = All('P').First();
        var player = Make("Player", null, start.x, start.y, "Player");
        // Drive is listed first and loops, so autoplay starts it; the other clips stop at the end
        // of their 0.5 or 1 second.
        Make("HeroModel", player.transform).Clips(("Drive", float.PositiveInfinity), ("Bump", 0.5f), ("Left", 0.5f), ("Right", 0.5f),
            ("Boost", 0.5f), ("Win", 1), ("Angry", 1), ("Follow", 1), ("Salute", 1), ("Scratch", 1));
        Make("WheelChairModel", player.transform).Clips(("Drive", float.PositiveInfinity));
        AudioSource Source(string name) => Make(name, player.transform).AddComponent<AudioSource>();
        var music = Source("music");
        music.Play();
        player.With<Player>(p =>
        {
            p.contamination = -0.01f;
            p.antidoteParticle = Particles("AntidoteParticles", player.transform);
            p.music = music;
            p.saa = Source("saa");
        });
        player.With<PlayerController>(c =>
        {
            c.speed = 3;
            c.nitroParticle = Particles("NitroParticles", player.transform);
            c.bumpSound = new AudioClip { name = "bump" };
            c.slowsrc = Source("slowsrc");
        });
        player.Box(0.8f);

        // Created empty so that survivors and the medipack can point at it. ObjectiveCollect is
        // added at the end, once the collectibles are known.
        var objective = Make("Objective");
        var survivorPrefab = Survivor(objective, 0, 0);
        // KeepOut takes the template and its children out of Host's object list and wake queue, so
        // it gets no Awake or frame calls. Zombies receive it as survivorPrefab, and the poof and
        // sparkle systems below are passed on in the same way.
        Host.KeepOut(survivorPrefab);
        var poof = Particles("Poof");
        Host.KeepOut(poof.gameObject);
        var sparkle = Particles("OxygenSparkle");
        Host.KeepOut(sparkle.gameObject);

        void Zombie(Vector2 p, Vector2 goal, bool hunter)
        {
            var zombie = Make(hunter ? "Hunter" : "Zombie", null, p.x, p.y, "Enemy");
            Make("Model", zombie.transform).Clips(("Walk", float.PositiveInfinity), ("Hunt", float.PositiveInfinity), ("Humpel", 1), ("Stumble", 1));
            // Each zombie's goals are its own start tile and the goal tile.
            zombie.With<TestZombie>(z => { z.speed = 1; z.goals = new[] { p, goal }; });
            zombie.With<ZombieTrigger>(z => { z.survivorPrefab = survivorPrefab; z.poofParticle = poof; });
            if (hunter) zombie.With<HunterZombieExtension>(h => { h.fast = 2.5f; h.slow = 1; });
            zombie.Box(0.8f);
        }
        // Every Z shares the first z as its goal, and every H the first h. In level1, Z at (3, 5)
        // goes to (9, 5) and H at (3, 3) goes to (9, 3).
        foreach (var p in All('Z')) Zombie(p, All('z').First(), false);
        foreach (var p in All('H')) Zombie(p, All('h').First(), true);

        GameObject Pickup(char c, string name, string tag = "Untagged")
        {
            // Only the first position of the character is used, and an absent character gives (-1,
            // -1). Every caller except the exit door checks ContainsKey first, so only a map
            // without E puts its door there.
            var p = All(c).FirstOrDefault(new Vector2(-1, -1));
            var go = Make(name, null, p.x, p.y, tag);
            go.Box(0.5f);
            return go;
        }
        var collectibles = new List<GameObject>();
        // Kept parallel to collectibles: the medipack comes first, then the survivors in map
        // order, each with its appearance name at the same index.
        var appearances = new List<string>();
        if (at.ContainsKey('M'))
        {
            var medi = Pickup('M', "MediPack", "MediPack");
            medi.With<MediPackTrigger>(m => { m.objective = objective; m.sound = new AudioClip { name = "medipack" }; });
            medi.With<Rotate>(r => r.speed = 90);
            collectibles.Add(medi);
            appearances.Add("MediPack");
        }
        foreach (var p in All('S'))
        {
            collectibles.Add(Survivor(objective, p.x, p.y));
            appearances.Add("SurvivorM");
        }
        if (at.ContainsKey('O'))
            Pickup('O', "OxygenPack").With<OxygenPackTrigger>(o => { o.amount = 0.3f; o.particle = sparkle; o.sound = new AudioClip { name = "oxygen" }; });
        if (at.ContainsKey('N'))
            Pickup('N', "NitroPack").With<NitroPackTrigger>(n => { n.amount = 2; n.durationSec = 3; n.sound = new AudioClip { name = "nitro" }; });
        if (at.ContainsKey('A'))
            Pickup('A', "Antidote").With<AntidoteTrigger>(a => { a.speedUp = 1; a.duration = 6; a.sound = new AudioClip { name = "antidote" }; });
        if (at.ContainsKey('C'))
            Pickup('C', "Cloud").With<CloudTrigger>(c => c.amount = -0.1f).gameObject.Box(1);
        if (at.ContainsKey('W'))
            Pickup('W', "SlowZone").With<SlowTrigger>(s => s.slowDown = 1).gameObject.Box(1);
        if (at.ContainsKey('L'))
        {
            // The alarm stands on the L tile, alongside the button made below.
            var alarm = Make("Alarm", null, All('L').First().x, All('L').First().y);
            // Its one clip is not started by autoplay.
            alarm.Clips(("alarm_bloat", 1)).playAutomatically = false;
            alarm.AddComponent<Renderer>();
            Particles("Alarm Wave", alarm.transform);
            alarm.With<AlarmAnimationController>(a => { a.activatedMat = new Material { name = "alarm on" }; a.deactivatedMat = new Material { name = "alarm off" }; });
            var normalMesh = new Mesh { name = "button" };
            var normalMat = new Material { name = "button" };
            var button = Pickup('L', "AlarmButton");
            var model = Make("default", button.transform);
            // The model and AlarmTrigger share these mesh and material instances.
            model.With<MeshFilter>(m => m.sharedMesh = normalMesh);
            model.With<Renderer>(r => r.material = normalMat);
            button.With<AlarmTrigger>(a =>
            {
                // Takes all r tiles in map order, top row first: in level1 that is (12, 5), then
                // (11, 4).
                a.rallyingPath = All('r').ToArray();
                a.alarm = alarm;
                a.normalMesh = normalMesh; a.pressedMesh = new Mesh { name = "button pressed" };
                a.normalMat = normalMat; a.pressedMat = new Material { name = "button pressed" };
                a.duration = 5;
            });
        }
        // Tagged Exit, and the only trigger given to ObjectiveCollect.
        var door = Pickup('E', "ExitDoor", "Exit");
        door.AddComponent<Renderer>();
        door.With<DoorTrigger>(d => { d.openMaterial = new Material { name = "open" }; d.closedMaterial = new Material { name = "closed" }; });
        objective.With<ObjectiveCollect>(o =>
        {
            o.collectibles = collectibles.ToArray();
            o.appearances = appearances.ToArray();
            o.triggers = new[] { door };
        });

        var camera = Make("Main Camera", null, start.x, start.y, "MainCamera");
        // Make leaves z at 0, so the camera is moved ten units back; looking along +z, it then
        // sees the z 0 layer.
        camera.transform.position = new Vector3(start.x, start.y, -10);
        camera.With<Camera>(c => c.orthographicSize = 4);
        camera.With<CameraFollow>(f =>
        {
            f.target = player.transform;
            f.damping = 5;
            // The anchors keep four and three units off the lower edges. For level1, 15 by 9
            // tiles, the upper anchor is (10, 5).
            f.bottomLeftAnchor = new Vector2(4, 3);
            f.topRightAnchor = new Vector2(rows[0].Length - 5, rows.Length - 4);
        });
        camera.AddComponent<CameraClampAspect>();
        // The shear is cancelled at the floor, ten units in front of the camera.
        camera.With<Oblique>(o => o.zOffset = -10);
        var hud = camera.AddComponent<HUD>();
        // Reflection gives each public Texture2D field of HUD its own blank 64 by 64 texture.
        foreach (var f in typeof(HUD).GetFields().Where(f => f.FieldType == typeof(Texture2D))) f.SetValue(hud, Blank());

        var vignette = Make("Vignette");
        // Sized to Screen's starting 1280 by 720.
        vignette.With<RectTransform>(r => r.sizeDelta = new Vector2(1280, 720));
        vignette.With<Image>(i => i.color = new Color(0, 0, 0, 0));
        vignette.With<VignettePulse>(v => { v.amt = 0.1f; v.speed = 3; });
        var floor = Make("Floor");
        // One UV per corner, from 0 to 1. The tiling is the map's width and height in tiles, (15,
        // 9) for level1.
        floor.With<MeshFilter>(m => m.sharedMesh = new Mesh { name = "floor", uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) } });
        floor.With<TextureTiling>(t => t.tiling = new Vector2(rows[0].Length, rows.Length));
    }
}
