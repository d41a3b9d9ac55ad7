using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's host part: registers the scene builders, loads scene 0 and runs frames from
/// typed commands, printing the screen after each.
/// </summary>
public static class Program {
    public static void Main() {
        Begin();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) {
            Run(line);
            foreach (string s in Screen()) Console.WriteLine(s);
        }
    }

    public static void Begin() {
        Application.levels = new Action[] { Scenes.Loading, Scenes.Title, Scenes.Credits, Scenes.Game };
        Application.LoadLevel((int)GameLevel.Loading);
        Application.Frame();
    }

    // wait SECONDS, click X Y (pixels from the bottom left), key NAME, hold NAME SECONDS.
    public static void Run(string command) {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.Length == 0 ? "" : w[0]) {
            case "wait": Frames(Number(w[1])); break;
            case "click":
                Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0f);
                Press("mouse 0", 0f);
                break;
            case "key": Press(w[1], 0f); break;
            case "hold": Press(w[1], Number(w[2])); break;
            default: Console.WriteLine("commands: wait SECONDS, click X Y, key NAME, hold NAME SECONDS"); break;
        }
    }

    public static List<string> Screen() {
        List<string> lines = Camera.main.Render();
        lines.Insert(0, "== " + (GameLevel)Application.loadedLevel);
        return lines;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Press(string key, float seconds) {
        Input.held.Add(key);
        Frames(Math.Max(seconds, Time.deltaTime));
        Input.held.Remove(key);
        Application.Frame();
    }

    static void Frames(float seconds) {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Application.quit; ++i) Application.Frame();
    }
}
