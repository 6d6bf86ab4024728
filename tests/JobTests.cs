// One short test a job of ../shared/JOBS.md, through the example's own scenes and key steps.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Helpers shared by the tests: loading scenes, finding objects by name, reading positions as whole
/// tiles, and counting played clips and active followers.
/// </summary>
static class Play
{
    /// <summary>Loads a scene; with a handler, the splash's LevelHandler is kept and set to Level1.</summary>
    public static void Scene(string name, bool handler = false)
    {
        Scenes.Start();
        if (handler)
        {
            Host.Load("Splash");
            LevelHandler.setCurrent(1);
        }
        Host.Load(name);
    }

    /// <summary>Level1 with the briefing closed: it holds for a real second, then takes a key.</summary>
    public static void Level(bool handler = false)
    {
        Scene("Level1", handler);
        Program.Steps("...k");
    }

    /// <summary>
    /// Searches every Transform, and every GameObject gets one in its constructor;
    /// FindObjectsOfType skips destroyed objects, so a null result is how the tests prove an object
    /// was removed.
    /// </summary>
    public static GameObject Find(string name) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
    /// <summary>
    /// Throws a NullReferenceException when no object has that name, which fails the test at the
    /// lookup.
    /// </summary>
    public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    /// <summary>
    /// Rounds the world position to the nearest whole numbers, so an object mid-move at (12.6, 6.9)
    /// reads as tile (13, 7).
    /// </summary>
    public static Vector2 Tile(string name)
    {
        var p = Find(name).transform.position;
        return new Vector2(Mathf.Round(p.x), Mathf.Round(p.y));
    }
    /// <summary>
    /// Counts by clip name across AudioSource.clipsPlayed; J8 takes a count before driving and
    /// compares against it.
    /// </summary>
    public static int Played(string clip) => AudioSource.clipsPlayed.Count(c => c.name == clip);
    /// <summary>
    /// Only enabled FollowMovement components count, so a survivor joins the chain when its
    /// follower is switched on.
    /// </summary>
    public static int Chain() => Object.FindObjectsOfType<FollowMovement>().Count(f => f.enabled);
}

public class JobTests
{
    [Fact]
    public void J1_SplashFadesInAndOutThenLoadsTheMenu()
    {
        Play.Scene("Splash");
        var logo = Object.FindObjectOfType<SpriteRenderer>();
        float highest = 0, last = 0;
        // Runs one frame at a time until the scene changes; the alpha read on the final pass is
        // the one at the moment of the switch.
        while (Host.loadedScene == "Splash")
        {
            Host.Frame();
            last = logo.color.a;
            highest = Math.Max(highest, last);
        }
        // A peak of at least 0.9 shows the logo faded in, and a final alpha of at most 0.05 shows
        // it faded out before Menu loaded.
        Assert.True(highest >= 0.9f);
        Assert.True(last <= 0.05f);
        Assert.Equal("Menu", Host.loadedScene);
    }

    [Fact]
    public void J2_MainMenuHighlightMovesClampedAndThrottled()
    {
        Play.Scene("Menu");
        var select = Object.FindObjectOfType<Select>();
        // The highlighted entry is the one whose font size equals selectedSize; Single throws if
        // none or several match, so this also checks that exactly one entry is highlighted.
        string Highlighted() => select.elements.Single(e => e.GetComponent<Text>().fontSize == select.selectedSize).name;
        Program.Steps("..v");
        Assert.Equal("Credits", Highlighted());
        // Three more downs from Credits still end on Exit, so the highlight stops at the last
        // entry instead of wrapping.
        Program.Steps("vvv");
        Assert.Equal("Exit", Highlighted());
        Program.Steps("^.");
        Assert.Equal("Credits", Highlighted());
        var color = Play.Get<Text>("Credits").color;
        Assert.True(Math.Abs(color.g - select.selectedClr.g) < 0.1f && Math.Abs(color.b - select.selectedClr.b) < 0.1f);
        Program.Step('s');
        Assert.False(Object.FindObjectOfType<Credits>().deactivated);
    }

    [Fact]
    public void J3_PlaySwapsToTheLevelPanelAndFadesMainOut()
    {
        Play.Scene("Menu");
        // The three idle steps after selecting give the main panel's fade time to finish before
        // its alpha is read.
        Program.Steps("s...");
        Assert.True(Object.FindObjectOfType<Select>().deactivated);
        Assert.False(Object.FindObjectOfType<SelectLevel>().deactivated);
        Assert.True(Play.Get<Text>("Play").color.a < 0.05f);
    }

    [Fact]
    public void J4_LevelSelectScrollsLocksAndStartsALevel()
    {
        Play.Scene("Menu", handler: true);
        var levels = Object.FindObjectOfType<SelectLevel>();
        var rect = levels.GetComponent<RectTransform>();
        Program.Steps("sv....");
        Assert.Equal(1, levels.selected);
        // selected is zero-based, so 1 is the second entry; a precision of 0 compares the offset
        // rounded to a whole number, showing the panel moved by one scrollspace from 100.
        Assert.Equal(100 + levels.scrollspace, rect.offsetMax.y, 0);
        // With no saved progress, only the first entry is open.
        Program.Steps("s.");
        Assert.Equal("Menu", Host.loadedScene);
        Program.Steps("b");
        Assert.False(Object.FindObjectOfType<Select>().deactivated);
        // Play is opened again, the highlight goes back up to the first, unlocked entry, and
        // selecting it loads Level1.
        Program.Steps("s^s.");
        Assert.Equal("Level1", Host.loadedScene);
        Assert.Equal(1, LevelHandler._this.current);
    }

    [Fact]
    public void J5_CreditsFadeInAndBackReturnsToMain()
    {
        Play.Scene("Menu");
        var credits = Object.FindObjectOfType<Credits>();
        // Two idle steps, down to Credits, select, then three idle steps so the credit texts can
        // fade fully in.
        Program.Steps("..vs...");
        Assert.All(credits.texts, t => Assert.True(t.color.a > 0.95f));
        Program.Steps("b...");
        Assert.False(Object.FindObjectOfType<Select>().deactivated);
        Assert.All(credits.texts, t => Assert.True(t.color.a < 0.05f));
    }

    [Fact]
    public void J6_ExitQuitsTheProgram()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        try { Program.Main(new[] { "........vvs......" }); }
        finally { Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true }); }
        // Each line is trimmed before comparison, which drops the carriage return left by Windows
        // line endings after splitting on newlines.
        var lines = output.ToString().Trim().Split('\n');
        Assert.Equal("quit", lines.Last().Trim());
        Assert.Contains(lines, l => l.Trim() == "Menu: main panel, Exit");
    }

    [Fact]
    public void J7_MenuWalkersWalkLeftAndWrap()
    {
        Play.Scene("Menu");
        var walker = Play.Find("MenuPlayer").transform;
        Program.Step('.');
        // One step lasts framesPerStep × frameTime seconds, so a walker starting at x = 7 at 1.5
        // units a second ends the step at 7 minus 1.5 times that.
        Assert.Equal(7 - 1.5f * Program.framesPerStep * Host.frameTime, walker.position.x, 3);
        Assert.Equal(1.6f, Play.Find("Model").animation["Walk"].speed);
        // Twenty-six more steps would carry a walker that kept walking left well past x = 5, so
        // being above 5 shows it wrapped back to the right.
        Program.Steps(new string('.', 26));
        Assert.True(walker.position.x > 5);
    }

    [Fact]
    public void J8_DrivingStopsWithOneBumpReversesAndTurnsTheModel()
    {
        Play.Level();
        var player = PlayerController._this;
        int bumps = Play.Played("bump");
        // As J20 shows, the first > also opens the tutorial message and pauses time; ...k waits it
        // out and closes it, then the idle steps let the car drive until it stops.
        Program.Steps(">...k...........");
        Assert.Equal(new Vector2(13, 7), Play.Tile("Player"));
        Assert.Equal(Vector2.zero, player.dir);
        Assert.Equal(bumps + 1, Play.Played("bump"));
        // DeltaAngle measures the shortest turn, so any angle within 10° of 270 passes, including
        // values across the 0/360 wrap.
        Assert.True(Math.Abs(Mathf.DeltaAngle(player.transform.eulerAngles.z, 270)) < 10);
        Program.Steps("v");
        Assert.Equal(new Vector2(0, -1), player.dir);
        Host.Frame();
        // The axis is set directly between single frames so the reverse happens mid-move, before
        // the car gets back to the tile it left.
        Host.axes["Vertical"] = 1;
        Host.Frame();
        Assert.Equal(new Vector2(0, 1), player.dir);
        // Still below row 7 means the car had started moving down and now heads back up, which the
        // later second bump at (13, 7) confirms.
        Assert.True(player.transform.position.y < 7);
        Program.Steps("...");
        Assert.Equal(new Vector2(13, 7), Play.Tile("Player"));
        Assert.Equal(bumps + 2, Play.Played("bump"));
    }

    [Fact]
    public void J9_ZombiePatrolsBetweenItsGoals()
    {
        Play.Level();
        var zombie = Play.Get<TestZombie>("Zombie");
        var turns = new System.Collections.Generic.List<Vector2>();
        for (int i = 0; i < 45; i++)
        {
            var dir = zombie.getDir();
            Program.Step('.');
            // A change of direction is recorded with the tile where it was seen, so the list holds
            // the patrol's turning points in order: (9, 5), then (3, 5).
            if (zombie.getDir() != dir) turns.Add(Play.Tile("Zombie"));
        }
        Assert.Equal(new[] { new Vector2(9, 5), new Vector2(3, 5) }, turns);
    }

    [Fact]
    public void J10_HunterChasesThePlayerInLineThenSlowsDown()
    {
        Play.Level();
        var hunter = Play.Get<TestZombie>("Hunter");
        // The player is placed at once, since driving there takes long: first behind the wall that
        // ends the hunter's row, then in the row ahead of it.
        Play.Find("Player").transform.position = new Vector3(13, 3, 0);
        // With the wall between them, the hunter keeps its normal speed of 1.
        Program.Step('.');
        Assert.Equal(1, hunter.speed);
        Play.Find("Player").transform.position = new Vector3(10, 3, 0);
        Program.Step('.');
        // In line with the player, it speeds up to 2.5 and plays its Hunt animation.
        Assert.Equal(2.5f, hunter.speed);
        Assert.True(Play.Find("Hunter").transform.Find("Model").animation["Hunt"].enabled);
        Play.Find("Player").transform.position = new Vector3(1, 7, 0);
        // After twelve steps with the player far away, the hunter is back at speed 1 and the level
        // has not been lost.
        Program.Steps(new string('.', 12));
        Assert.Equal(1, hunter.speed);
        Assert.Equal("Level1", Host.loadedScene);
    }

    [Fact]
    public void J11_AlarmRalliesEveryEnemyForItsDuration()
    {
        Play.Level();
        var zombies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<TestZombie>()).ToArray();
        var alarm = Object.FindObjectOfType<AlarmAnimationController>();
        // The steps drive the player onto the alarm button; every enemy then holds an exception
        // and the button's mesh is swapped.
        Program.Steps("v......>......");
        Assert.True(alarm.animating);
        Assert.All(zombies, z => Assert.True(z.hasException()));
        Assert.Equal("button pressed", Play.Find("default").GetComponent<MeshFilter>().mesh.name);
        // Fifteen more steps outlast the alarm, and every enemy loses its exception.
        Program.Steps(new string('.', 15));
        Assert.False(alarm.animating);
        Assert.All(zombies, z => Assert.False(z.hasException()));
    }

    [Fact]
    public void J12_OxygenFallsAPackRefillsAndEmptyLoses()
    {
        Play.Level(handler: true);
        // Expected 1 − 0.01 × 0.3 = 0.997, compared to four decimal places.
        Assert.Equal(1 - 0.01f * 0.3f, Player._this.oxygen, 4);
        // Lowered at once so the pack's refill shows below the cap.
        Player._this.oxygen = 0.5f;
        Program.Steps(">...k..");
        // Compared to one decimal place, so the small drain during these steps does not change the
        // result.
        Assert.Equal(0.8f, Player._this.oxygen, 1);
        // Picking up the pack removes it and leaves a sparkle object in its place.
        Assert.NotNull(Play.Find("OxygenSparkle"));
        Assert.Null(Play.Find("OxygenPack"));
        Player._this.oxygen = 0.001f;
        Program.Steps("..");
        // At empty oxygen, time stops and the player controller is switched off before the loss
        // scene loads.
        Assert.Equal(0, Time.timeScale);
        Assert.False(PlayerController._this.enabled);
        Program.Steps("..");
        Assert.Equal("Loss", Host.loadedScene);
        // The Loss scene starts with the time scale reset to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J13_NitroSpeedsUpForItsDuration()
    {
        Play.Level();
        Program.Steps(">...k....");
        Assert.Equal(5, PlayerController._this.speed);
        Assert.True(PlayerController._this.nitroParticle.isPlaying);
        Program.Steps(".........");
        Assert.Equal(3, PlayerController._this.speed);
        Assert.False(PlayerController._this.nitroParticle.isPlaying);
    }

    [Fact]
    public void J14_AntidoteTurnsAZombieIntoASurvivorAndWithoutItAZombieKills()
    {
        Play.Level(handler: true);
        // The trigger is called directly with the hunter's collider; the hunter still exists
        // afterwards, so one enemy touching another removes neither.
        Play.Get<ZombieTrigger>("Zombie").OnTriggerEnter2D(Play.Get<Collider2D>("Hunter"));
        Assert.NotNull(Play.Find("Hunter"));
        Program.Steps(">...k.......v<.....v...<.");
        // The steps drive the player to the antidote.
        Assert.True(Player._this.hasAntidote());
        Program.Steps(".....");
        Assert.Null(Play.Find("Hunter"));
        Assert.Equal(2, Play.Chain());
        Program.Steps(".......");
        // After the antidote runs out, the speed is back at 3, and meeting a zombie then loses the
        // level.
        Assert.False(Player._this.hasAntidote());
        Assert.Equal(3, PlayerController._this.speed);
        Program.Steps("^.........");
        Assert.Equal("Loss", Host.loadedScene);
    }

    [Fact]
    public void J15_SurvivorIsCountedOnceAndFollowsTheChain()
    {
        Play.Level();
        var survivor = Play.Get<FollowMovement>("Survivor");
        var sign = Play.Find("SurvivorSign").transform.Find("Model");
        // Starting at 0 means a sign that never dips below zero fails the range check.
        float lowest = 0;
        for (int i = 0; i < 6; i++)
        {
            Program.Step('.');
            lowest = Math.Min(lowest, sign.position.z);
        }
        // During the first six steps, the sign's model sinks to a z between −3 and −2.5, and the
        // help clip plays once.
        Assert.InRange(lowest, -3, -2.5f);
        Assert.Equal(1, Play.Played("help"));
        Program.Steps(">...k..........");
        Assert.True(survivor.enabled);
        Assert.Equal(PlayerController._this.transform, survivor.target);
        Assert.False(sign.GetComponent<Renderer>().enabled);
        // The survivor follows the player, one tile behind it, at (12, 7) while the player stands
        // at (13, 7).
        Assert.Equal(new Vector2(12, 7), Play.Tile("Survivor"));
        Program.Steps("<..............");
        Assert.Equal(1, Play.Played("rescued"));
        Assert.Equal(2, Play.Played("help"));
        // After driving left, the chain keeps its spacing, with the player at (1, 7) and the
        // survivor at (2, 7).
        Assert.Equal(new Vector2(1, 7), Play.Tile("Player"));
        Assert.Equal(new Vector2(2, 7), Play.Tile("Survivor"));
    }

    [Fact]
    public void J16_GatheringEverythingOpensTheDoorAndWins()
    {
        Play.Level(handler: true);
        Program.Steps(">...k");
        // The door is still closed after the first drive, before everything has been gathered.
        Assert.False(Object.FindObjectOfType<DoorTrigger>().open);
        Program.Steps(".......v......<.............");
        Assert.Equal("Win", Host.loadedScene);
        // Winning moves the kept LevelHandler on to level 2.
        Assert.Equal(2, LevelHandler._this.current);
    }

    [Fact]
    public void J17_CloudHurtsAndSlowZoneSlowsOnlyWhileInside()
    {
        Play.Level();
        Program.Steps("v......>.");
        Assert.True(Player._this.isInCloud());
        float oxygen = Player._this.oxygen;
        Program.Step('.');
        // Inside the cloud, one step costs more than 0.02 oxygen.
        Assert.True(oxygen - Player._this.oxygen > 0.02f);
        Program.Step('.');
        Assert.False(Player._this.isInCloud());
        // The next step leaves the cloud and enters the slow zone, where the speed drops to 2; two
        // steps later it is back at 3.
        Assert.Equal(2, PlayerController._this.speed);
        Assert.True(PlayerController._this.isOnSlow());
        Program.Steps("..");
        Assert.Equal(3, PlayerController._this.speed);
        Assert.False(PlayerController._this.isOnSlow());
        Assert.Equal("Level1", Host.loadedScene);
    }

    [Fact]
    public void J18_HudDrawsOxygenObjectivesAndOffScreenArrows()
    {
        Play.Scene("Level1");
        // One frame is run so the HUD has drawn before GUI.boxes is read.
        Host.Frame();
        var hud = Object.FindObjectOfType<HUD>();
        // Counts the drawn boxes whose background is the given texture.
        int Drawn(Texture2D texture) => GUI.boxes.Count(b => b.style.normal.background == texture);
        Assert.Equal(Screen.height / 2, GUI.boxes[0].rect.height);
        // Both objective icons start empty, however they are split between the medipack and the
        // human.
        Assert.Equal(2, Drawn(hud.objMedipackTextureEmpty) + Drawn(hud.objHumanMTextureEmpty));
        Assert.Equal(1, Drawn(hud.arrowHumanMTexture));
        // The arrow to the survivor shows from the start, while the exit arrow appears only after
        // both objectives are full.
        Assert.Equal(0, Drawn(hud.arrowExitTexture));
        Program.Steps("...k>...k.......");
        Assert.Equal(1, Drawn(hud.objMedipackTextureFull));
        Assert.Equal(1, Drawn(hud.objHumanMTextureFull));
        Assert.Equal(1, Drawn(hud.arrowExitTexture));
    }

    [Fact]
    public void J19_PauseMenuResumesAndExitsToTheMenu()
    {
        Play.Level();
        var canvas = Play.Get<Canvas>("PauseMenu");
        // Pausing shows the pause canvas and stops time; s resumes, and c, v, s chooses the menu
        // entry below Resume.
        Program.Step('c');
        Assert.True(canvas.enabled);
        Assert.Equal(0, Time.timeScale);
        Program.Step('s');
        Assert.False(canvas.enabled);
        Assert.Equal(1, Time.timeScale);
        Program.Steps("cvs");
        Assert.Equal("Menu", Host.loadedScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J20_BriefingAndTutorialPauseUntilAKeyAfterTheirTime()
    {
        Play.Scene("Level1");
        var briefing = Play.Get<Canvas>("Briefing");
        // A key pressed right away does not close the briefing, because it holds for its time
        // first; after two idle steps, the key closes it.
        Program.Step('k');
        Assert.True(briefing.enabled);
        Assert.Equal(0, Time.timeScale);
        Program.Steps("..k");
        Assert.False(briefing.enabled);
        Program.Steps(">");
        Assert.True(Play.Get<Canvas>("TutorialMessage").enabled);
        Assert.Equal(0, Time.timeScale);
        // The tutorial message likewise ignores the first key, closes on the key after its time,
        // and its Tutorial object is destroyed.
        Program.Steps("k..k");
        Assert.False(Play.Get<Canvas>("TutorialMessage").enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("Tutorial"));
    }

    [Fact]
    public void J21_AnyKeyOnTheWinScreenLoadsTheCurrentLevel()
    {
        Play.Scene("Win", handler: true);
        LevelHandler.setCurrent(2);
        // An idle step with no key keeps the Win screen; a key loads the level that setCurrent(2)
        // chose.
        Program.Step('.');
        Assert.Equal("Win", Host.loadedScene);
        Program.Step('k');
        Assert.Equal("Level2", Host.loadedScene);
    }

    [Fact]
    public void J22_CameraFollowsWithinAnchorsClampsAspectAndShears()
    {
        Play.Level();
        var camera = Camera.main;
        Program.Steps("......");
        Assert.Equal(4, camera.transform.position.x, 1);
        Assert.Equal(5, camera.transform.position.y, 1);
        // A nonzero [0, 2] entry is the shear that the Oblique component adds.
        Assert.NotEqual(0, camera.projectionMatrix[0, 2]);
        Screen.SetResolution(800, 600, false);
        try
        {
            Host.Frame();
            // At 4:3 the size becomes 4 × (16/9) / (4/3) ≈ 5.333, which keeps the width seen at
            // 16:9.
            Assert.Equal(4 * (16f / 9) / (4f / 3), camera.orthographicSize, 3);
        }
        finally { Screen.SetResolution(1280, 720, false); }
        Host.Frame();
        Assert.Equal(4, camera.orthographicSize);
        camera.GetComponent<Oblique>().enabled = false;
        // Read without running a frame: setting enabled to false calls OnDisable on an awoken
        // MonoBehaviour at once, and that is when the shear is removed.
        Assert.Equal(0, camera.projectionMatrix[0, 2]);
    }

    [Fact]
    public void J23_VignetteRotateAndTextureTiling()
    {
        Play.Level();
        var vignette = Play.Get<Image>("Vignette");
        var rect = Play.Get<RectTransform>("Vignette");
        Assert.InRange(rect.sizeDelta.x, 1280, 1280 * 1.1f);
        // The vignette covers the 1280-pixel width with up to 10% to spare and keeps the screen's
        // 16:9 aspect.
        Assert.Equal(rect.sizeDelta.x / 1280, rect.sizeDelta.y / 720, 3);
        Assert.True(vignette.color.a < 0.01f);
        Player._this.oxygen = 0.3f;
        Program.Steps("...");
        Assert.True(vignette.color.a > 0.5f);
        float before = Play.Find("MediPack").transform.eulerAngles.z;
        Program.Step('.');
        // The MediPack turns at −90° a second, and DeltaAngle keeps a turn through the 0/360 wrap
        // from breaking the comparison.
        Assert.Equal(-90 * Program.framesPerStep * Host.frameTime, Mathf.DeltaAngle(before, Play.Find("MediPack").transform.eulerAngles.z), 2);
        var uv = Play.Get<MeshFilter>("Floor").mesh.uv;
        // With corner UVs from (0, 0) to (15, 9), the floor texture repeats 15 times across and 9
        // times up.
        Assert.Equal(new Vector2(15, 9), uv[3]);
        Assert.Equal(Vector2.zero, uv[0]);
    }
}
