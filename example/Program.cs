// The start: builds the scenes, then holds each key of KEYS for a fixed number of frames and prints
// what the scene shows after each step.
using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const int framesPerStep = 10;

    /// <summary>KEYS: &lt; &gt; ^ v the axes, s Submit, b Back, c Cancel, k another key, . nothing.</summary>
    public static void Main(string[] args)
    {
        Scenes.Start();
        Host.sceneLoaded = name => Console.WriteLine($"scene {name}");
        Host.Load(0);
        string keys = args.Length > 0 ? args[0] : null;
        for (int i = 0; keys == null ? i < 40 && Host.loadedScene != "Menu" : i < keys.Length; i++)
        {
            Step(keys == null ? '.' : keys[i]);
            Console.WriteLine(Describe());
            if (Host.quit)
            {
                Console.WriteLine("quit");
                return;
            }
        }
    }

    /// <summary>Holds one key for framesPerStep frames; a button is down in the first of them.</summary>
    public static void Step(char key)
    {
        Host.axes["Horizontal"] = key == '<' ? -1 : key == '>' ? 1 : 0;
        Host.axes["Vertical"] = key == 'v' ? -1 : key == '^' ? 1 : 0;
        Host.anyKey = key != '.';
        for (int frame = 0; frame < framesPerStep && !Host.quit; frame++)
        {
            if (frame == 0 && key == 's') Host.buttonsDown.Add("Submit");
            if (frame == 0 && key == 'b') Host.buttonsDown.Add("Back");
            if (frame == 0 && key == 'c') Host.buttonsDown.Add("Cancel");
            Host.Frame();
        }
    }

    public static void Steps(string keys)
    {
        foreach (char key in keys) Step(key);
    }

    /// <summary>One line of what the loaded scene shows.</summary>
    public static string Describe()
    {
        string scene = Host.loadedScene;
        if (scene == "Splash")
            return $"{scene}: logo alpha {Object.FindObjectOfType<SpriteRenderer>().color.a:0.00}";
        if (scene == "Menu")
        {
            var select = Object.FindObjectOfType<Select>();
            var levels = Object.FindObjectOfType<SelectLevel>();
            if (!select.deactivated)
                return $"{scene}: main panel, {select.elements.First(e => e.GetComponent<Text>().fontSize == select.selectedSize).name}";
            if (!levels.deactivated)
                return $"{scene}: level panel, {levels.elements[levels.selected].name}{(levels.selected > LevelHandler.getProgress() ? " (locked)" : "")}";
            return $"{scene}: credits panel";
        }
        if (Player._this == null)
            return $"{scene}: press any key";
        var player = PlayerController._this;
        var position = player.transform.position;
        var completion = ObjectiveCollect._this.getCompletion();
        return $"{scene}: tile ({Mathf.Round(position.x)}, {Mathf.Round(position.y)}) heading {player.dir} speed {player.speed:0.#} " +
               $"oxygen {Player._this.oxygen:0.00} objectives {completion.Count(c => c == null)}/{completion.Length} " +
               $"chain {Object.FindObjectsOfType<FollowMovement>().Count(f => f.enabled)} " +
               $"door {(Object.FindObjectOfType<DoorTrigger>().open ? "open" : "closed")} {(Time.timeScale == 0 ? "paused" : "running")}";
    }
}
