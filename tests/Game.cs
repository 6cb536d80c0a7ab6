/*
 * Gives each test a clean level and drives it the way a player would. Start wipes saved prefs,
 * parks the pointer at (0, 3), loads a level and runs two frames. Click, Pick, Play and Beam then
 * feed input with fixed frame counts, so the game's per-frame scripts see each change. Every
 * lookup goes through GameObject.Find again, so after a scene reload Player and Quake return the
 * new instances.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A clean start, frames, and input given the way the host gives it.</summary>
public abstract class Game
{
    /// <summary>
    /// The static constructor registers the scenes once for the test process; all tests share that
    /// state, and parallel runs are turned off for it.
    /// </summary>
    static Game() => Scenes.Register();

    protected static void Start(int level)
    {
        PlayerPrefs.DeleteAll();
        Engine.Point(0, 3);
        Engine.Load(level);
        Run(2);
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
    protected static playerScript Player => Get<playerScript>("Main Camera");
    protected static earthQuakeScript Quake => Get<earthQuakeScript>("map");
    /// <summary>
    /// Column 2 of a row in blocks holds the beam's object, and tests read its blockScript from
    /// there.
    /// </summary>
    protected static GameObject Image(int row) => Player.blocks[row, 2];

    protected static void Click(string name)
    {
        Get<Button>(name).onClick.Invoke();
        Run(2);
    }

    protected static void Pick(int item) => Click("bItem" + item);

    protected static void Play()
    {
        Click("bPlay");
        Run(2);
    }

    /// <summary>Points at one end, then at the other, then away, as a player moves over the grid.</summary>
    protected static void Beam(float x1, float y1, float x2, float y2)
    {
        Engine.Point(x1, y1);
        Run(2);
        Engine.Point(x2, y2);
        Run(2);
        Engine.Point(0, 3);
        Run(1);
    }

    protected static string Output(Action act)
    {
        var screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the console back even when the action throws, so later tests still
        // write to the screen.
        try { act(); }
        finally { Console.SetOut(screen); }
        return output.ToString();
    }
}
