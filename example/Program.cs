// The start: plays the host's part for one scene in real time on a plain text screen.
// dotnet run --project example -- [game|basics|sequences]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    // A console only reports key presses, so an arrow holds its axis until its key repeat stops.
    const double AxisHold = 0.6;

    static int Main(string[] args)
    {
        switch (args.Length > 0 ? args[0] : "game")
        {
            case "basics": Scenes.Basics(); break;
            case "sequences": Scenes.Sequences(); break;
            case "game": Scenes.Game(); break;
            default:
                Console.Error.WriteLine("usage: dotnet run --project example -- [game|basics|sequences]");
                return 2;
        }
        var clock = Stopwatch.StartNew();
        var axisPressed = new Dictionary<string, double> { ["Horizontal"] = 0, ["Vertical"] = 0 };
        double last = 0;
        Console.Clear();
        while (true)
        {
            double now = clock.Elapsed.TotalSeconds;
            while (Console.KeyAvailable)
            {
                var key = Console.ReadKey(true);
                switch (key.Key)
                {
                    case ConsoleKey.Q: Console.Clear(); return 0;
                    case ConsoleKey.LeftArrow: Hold("Horizontal", -1); break;
                    case ConsoleKey.RightArrow: Hold("Horizontal", 1); break;
                    case ConsoleKey.UpArrow: Hold("Vertical", 1); break;
                    case ConsoleKey.DownArrow: Hold("Vertical", -1); break;
                    case ConsoleKey.A: Input.PressButton("Fire1"); break;
                    case ConsoleKey.X: Input.PressButton("Fire2"); break;
                    case ConsoleKey.B: Input.PressButton("Fire3"); break;
                    case ConsoleKey.Y: Input.PressButton("Jump"); break;
                }
            }
            foreach (var (axis, pressedAt) in axisPressed)
                if (now - pressedAt > AxisHold) Input.SetAxis(axis, 0);
            Engine.Play((float)(now - last));
            last = now;
            Console.Write(Screen());
            Thread.Sleep(15);

            void Hold(string axis, float value)
            {
                Input.SetAxis(axis, value);
                axisPressed[axis] = now;
            }
        }
    }

    /// <summary>A line per object: name, position, z rotation, scale, sprite alpha, collider, text, texture offset.</summary>
    static string Screen()
    {
        var screen = new StringBuilder("\x1b[Harrows move, a x b y are the buttons, q quits\x1b[K\n\x1b[K\n");
        foreach (var o in Engine.Objects)
        {
            var t = o.transform;
            screen.Append($"{o.name,-16} pos {t.position} rot {t.eulerAngles.z:F1} scale {t.localScale}");
            var sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null) screen.Append($" alpha {sprite.color.a:F2}");
            var collider = o.GetComponent<BoxCollider2D>();
            if (collider != null) screen.Append(collider.enabled ? " collider on" : " collider off");
            var text = o.GetComponent<Text>();
            if (text != null && text.enabled) screen.Append($" \"{text.text}\"");
            var offset = o.GetComponent<Renderer>()?.material.GetTextureOffset("_MainTex");
            if (offset is Vector2 shift && (shift.x != 0 || shift.y != 0)) screen.Append($" offset {shift}");
            screen.Append("\x1b[K\n");
        }
        return screen.Append("\x1b[J").ToString();
    }
}
