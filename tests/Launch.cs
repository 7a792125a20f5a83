using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new launch would, in the example's scene, and plays the player's part.
/// </summary>
static class Launch
{
    /// <summary>The game's static fields as a new process has them, taken before any test plays.</summary>
    static readonly Dictionary<FieldInfo, object> Initial = typeof(Global).Assembly.GetTypes()
        .Where(type => !type.ContainsGenericParameters)
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .ToDictionary(field => field, field => Copy(field.GetValue(null)));

    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "playerprefs-" + Environment.ProcessId + ".txt");

    /// <summary>What the game printed since the launch: its log, the ads and the addresses opened.</summary>
    public static StringWriter Output;

    /// <summary>A new launch: the game's static state starts afresh; the saved preferences stay if asked.</summary>
    public static void Start(bool keepPrefs = false)
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in Initial) field.Key.SetValue(null, Copy(field.Value));
        PlayerPrefs.FilePath = Prefs;
        if (!keepPrefs) File.Delete(Prefs);
        Console.SetOut(Output = new StringWriter());
        Console.SetError(Output);
        GameScene.Build();
        Engine.Frame();
    }

    static object Copy(object value)
    {
        Array array = value as Array;
        return array != null ? array.Clone() : value;
    }

    /// <summary>A launch after the tutorial has been finished once: a run starts at once.</summary>
    public static void Played()
    {
        Start();
        PlayerPrefs.SetInt(Global.OpenUserGuide, 1);
        Start(true);
    }

    /// <summary>Stops the bugs that the game spawns, so that a test places its own.</summary>
    public static void Quiet()
    {
        GameObject.Find("CanvasManager/manager").GetComponent<GameCtr>().StopCoroutine("CreateWorms");
    }

    /// <summary>A run with 7 points that a horned beetle ends.</summary>
    public static void Die()
    {
        Played();
        Quiet();
        Global.score = 7;
        Place("BeetleHorn", Global.XPosArr[2], 0);
        Engine.Run(1.5f);
    }

    /// <summary>A clone of the registered prefab, on Canvas at x, y, as GameCtr spawns one.</summary>
    public static GameObject Place(string prefab, float x, float y)
    {
        GameObject worm = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/" + prefab));
        worm.transform.parent = GameObject.Find("Canvas").transform;
        worm.transform.position = new Vector3(x, y, 0);
        return worm;
    }

    /// <summary>Finger down on the object at path, then moved by dx, dy and held there.</summary>
    public static void Swipe(string path, float dx, float dy)
    {
        Engine.PointerDown(GameObject.Find(path), 540, 960);
        Engine.Frame();
        Engine.PointerMove(540 + dx, 960 + dy);
        Engine.Frame();
    }

    public static void Lift(string path)
    {
        Engine.PointerUp(GameObject.Find(path));
        Engine.Frame();
    }

    public static void Click(string path)
    {
        Engine.Click(GameObject.Find(path));
        Engine.Frame();
    }

    /// <summary>Runs the game on; returns which of the paths were found in any of its frames.</summary>
    public static HashSet<string> Seen(float seconds, params string[] paths)
    {
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < seconds / Engine.FrameSeconds; i++)
        {
            Engine.Frame();
            foreach (string path in paths)
            {
                if (GameObject.Find(path)) seen.Add(path);
            }
        }
        return seen;
    }

    public static GameObject Player { get { return GameObject.Find("CanvasPlayer/player"); } }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
