// The rules the jobs rest on, each group in one test.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Checks the game's rules by driving its types directly and asserting on the state they leave.
/// Each test first resets the host or loads a scene, so no state carries over between tests. Where
/// an effect lands only on the next frame, the test advances with Host.Frame before checking it.
/// </summary>
public class RuleTests
{
    /// <summary>A scene of one TileMap over the given rows (# wall), its lower-left tile at (x0, y0).</summary>
    private static TileMap Map(int x0, int y0, params string[] rows)
    {
        Host.Reset();
        Host.Register("Map", () =>
        {
            for (int r = 0; r < rows.Length; r++)
                for (int x = 0; x < rows[r].Length; x++)
                    if (rows[r][x] != '#')
                        new GameObject("Tile") { tag = "TILEMAP_FLAG" }.transform.position = new Vector3(x0 + x, y0 + rows.Length - 1 - r, 0);
            new GameObject("TileMap").AddComponent<TileMap>();
        });
        Host.Load("Map");
        return TileMap._this;
    }

    [Fact]
    public void TileMapFindsShortestStepsAroundWallsWithinItsBounds()
    {
        // The grid spans x -2..0 and y -1..1, with the only wall at (-1,0), so the straight route
        // from (-2,0) is blocked.
        var map = Map(-2, -1, "...", ".#.", "...");
        var at = new Vector2(-2, 0);
        int moves = 0;
        // The moves < 10 bound ends the walk if navigation never reaches the target.
        for (; at != new Vector2(0, 0) && moves < 10; moves++)
        {
            // getNavAt takes the target first and the current cell second.
            var step = map.getNavAt(0, 0, (int)at.x, (int)at.y);
            Assert.Equal(1, Math.Abs(step.x) + Math.Abs(step.y));
            at += step;
            Assert.True(map.getTileAt((int)at.x, (int)at.y));
        }
        // Going around the wall, for example up, right twice, then down, takes four steps.
        Assert.Equal(4, moves);
        // The step is zero at the target and also when the target is a wall.
        Assert.Equal(Vector2.zero, map.getNavAt(0, 0, 0, 0));
        Assert.Equal(Vector2.zero, map.getNavAt(-1, 0, -2, 0));
        Assert.False(map.getTileAt(-1, 0));
        Assert.False(map.getTileAt(-3, 0));
        Assert.False(map.getTileAt(1, 0));
        Assert.False(map.getTileAt(0, 2));
    }

    [Fact]
    public void UniversalInputHasADeadZoneAndPutsTheKeyboardFirst()
    {
        Host.Reset();
        // Keyboard 0.5 is inside the dead zone, so only the pad's -0.6 counts, snapped to -1.
        Host.axes["Horizontal"] = 0.5f;
        Host.axes["GamePadY3"] = -0.6f;
        Assert.Equal(new Vector2(0, -1), UniversalInput.getInput());
        // When the keyboard and pad disagree, the keyboard wins on both axes, and Vertical 0.51
        // counting puts the dead-zone edge between 0.5 and 0.51.
        Host.axes["Horizontal"] = -1;
        Host.axes["GamePadX1"] = 1;
        Host.axes["Vertical"] = 0.51f;
        Assert.Equal(new Vector2(-1, 1), UniversalInput.getInput());
    }

    [Fact]
    public void MovementIsDoneOnceTheNextTileIsReachedAlongEachHeading()
    {
        Host.Reset();
        var mover = new GameObject("Mover");
        // A target counts as reached once the mover at (1,1) is on it or past it along the
        // heading, and a zero heading is done at once.
        mover.transform.position = new Vector3(1, 1, 0);
        Assert.True(MovementUtil.isDone(mover, new Vector2(1, 0), new Vector2(1, 1)));
        Assert.False(MovementUtil.isDone(mover, new Vector2(1, 0), new Vector2(2, 1)));
        Assert.True(MovementUtil.isDone(mover, new Vector2(-1, 0), new Vector2(2, 1)));
        Assert.False(MovementUtil.isDone(mover, new Vector2(-1, 0), new Vector2(0, 1)));
        Assert.False(MovementUtil.isDone(mover, new Vector2(0, 1), new Vector2(1, 2)));
        Assert.True(MovementUtil.isDone(mover, new Vector2(0, -1), new Vector2(1, 2)));
        Assert.True(MovementUtil.isDone(mover, Vector2.zero, new Vector2(5, 5)));
    }

    [Fact]
    public void WinSavesProgressOnlyPastTheStoredOneAndStaysOnTheLastLevel()
    {
        Play.Scene("Level1", handler: true);
        var handler = LevelHandler._this;
        // Progress 0 is behind this level, so the win stores 1 and moves to level 2.
        handler.progress = 0;
        LevelHandler.onWin();
        Assert.Equal(2, handler.current);
        Assert.Equal(1, handler.progress);
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        // The Win scene loads only on the next frame.
        Host.Frame();
        Assert.Equal("Win", Host.loadedScene);
        // A stored progress of 5 is already ahead, so nothing is written.
        handler.progress = 5;
        LevelHandler.onWin();
        Assert.Equal(2, handler.current);
        Assert.Equal(5, handler.progress);
        Assert.Equal(1, PlayerPrefs.GetInt("progress"));
        // Awake rereads the progress saved in PlayerPrefs.
        handler.Awake();
        Assert.Equal(1, handler.progress);
    }

    [Fact]
    public void WithNoHandlerWinAndLossReloadTheLevel()
    {
        Play.Scene("Level2");
        int loads = 0;
        // Level2 loads add 1 and any other scene adds 100, so a total of 2 means each event
        // reloaded only Level2.
        Host.sceneLoaded = name => loads += name == "Level2" ? 1 : 100;
        LevelHandler.onWin();
        Host.Frame();
        LevelHandler.onLoss();
        Host.Frame();
        Assert.Equal(2, loads);
        Assert.Equal(0, LevelHandler.getProgress());
    }

    [Fact]
    public void ObjectivesCountEachCollectibleOnceAndToggleTheDoor()
    {
        Play.Scene("Level1");
        var objective = ObjectiveCollect._this;
        var door = Object.FindObjectOfType<DoorTrigger>();
        var medi = Play.Find("MediPack");
        // Checking the same MediPack a second time is ignored.
        objective.check(medi);
        objective.check(medi);
        Assert.False(objective.isComplete());
        objective.check(Play.Find("Survivor"));
        Assert.True(objective.isComplete());
        Assert.True(door.open);
        Assert.Equal("open", door.renderer.material.name);
        door.trigger();
        Assert.False(door.open);
    }

    [Fact]
    public void PlayerIsHurtOncePerFrameAndOxygenIsCapped()
    {
        Play.Level();
        var player = Player._this;
        player.oxygen = 0.5f;
        // A second hurt in the same frame is dropped, so oxygen falls only from 0.5 to 0.4.
        player.hurt(-0.1f);
        player.hurt(-0.1f);
        Assert.Equal(0.4f, player.oxygen, 4);
        Assert.True(player.isHurt());
        Host.Frame();
        Assert.False(player.isHurt());
        player.hurt(-0.1f);
        Assert.Equal(0.3f, player.oxygen, 2);
        // Adding 0.9 to 0.3 gives 1.2, which is capped at 1.
        player.addOxygen(0.9f);
        Assert.Equal(1, player.oxygen);
    }
}
