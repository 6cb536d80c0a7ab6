// The host's part: registers the scenes, loads scene 0, then reads commands, one a line, until the
// input ends or the game quits. Commands: point X Y, press X Y, click NAME, key NAME, wait N, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Loaded = level => Console.WriteLine($"level {level}");
        Engine.Load(0);
        string line;
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "point": Engine.Point(Number(words[1]), Number(words[2])); break;
            case "press": Engine.Press(Number(words[1]), Number(words[2])); break;
            case "key": Engine.Key(words[1]); break;
            case "wait":
                for (int i = int.Parse(words[1]); i > 0 && !Engine.Quitted; i--) Engine.Frame();
                break;
            case "click":
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button) button.onClick.Invoke();
                else Console.WriteLine($"no button {words[1]}");
                break;
            case "show": Show(); break;
            default: Console.WriteLine($"unknown command {words[0]}"); break;
        }
    }

    static string Name(Color c) =>
        c == Color.white ? "white" : c == Color.gray ? "gray" : c == Color.green ? "green"
        : c == Color.yellow ? "yellow" : c == Color.red ? "red" : c.ToString();

    // What the screen would show: texts, image colours, and what has a sprite or a body.
    static void Show()
    {
        foreach (var g in Engine.Objects.ToList())
        {
            if (g.GetComponent<Text>() is Text text) Console.WriteLine($"{g.name}: {text.text} {Name(text.color)}");
            if (g.GetComponent<Image>() is Image image) Console.WriteLine($"{g.name}: {Name(image.color)}");
            var sprite = g.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite || g.GetComponent<Rigidbody2D>())
                Console.WriteLine($"{g.name}{(sprite ? " [" + sprite.name + "]" : "")} at {g.transform.position} angle {g.transform.eulerAngles.z:0.0}");
        }
    }
}
