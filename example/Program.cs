/*
 * Reads commands from standard input and applies each one to the scene that Scene.Build makes. Key
 * and axis words fill the ControlFreak2 sets that the scripts poll, "wait" runs engine frames, and
 * "send" and "show" reach objects by name. Main feeds lines to Do until input ends or
 * Application.quit is set, and the tests call Do directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ControlFreak2;
using UnityEngine;

/// <summary>The start: builds the scene, then plays it from lines typed on standard input.</summary>
public static class Program
{
    const string Commands = "commands: press KEY, hold KEY, release KEY, axis NAME VALUE, wait SECONDS, send OBJECT MESSAGE [OTHER], show OBJECT";

    public static void Main()
    {
        var console = Console.Out;
        // Engine.Print writes through Console, so lines printed while building (objects switched
        // off, the high sound starting) are hidden here but still land in Engine.Log.
        Console.SetOut(TextWriter.Null);
        Scene.Build();
        Console.SetOut(console);
        Console.WriteLine("The scene is built. " + Commands);
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
            Do(line);
    }

    /// <summary>One thing a player or the engine does.</summary>
    public static void Do(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.Length == 0 ? "" : word[0])
            {
                // Engine.Frame clears Down after each frame, so a press is seen only during the
                // next wait.
                case "press": CF2Input.Down.Add(Key(word[1])); return;
                case "hold": CF2Input.Held.Add(Key(word[1])); return;
                case "release": CF2Input.Held.Remove(Key(word[1])); return;
                // The axis name may contain spaces: for "axis Mouse X 50", word[1..^1] joins to
                // "Mouse X" and the value is 50. A bare "axis" makes the range 1..0 throw
                // ArgumentOutOfRangeException, so the line is not understood.
                case "axis": CF2Input.Axes[string.Join(' ', word[1..^1])] = Number(word[^1]); return;
                case "wait": Engine.Run(Number(word[1])); return;
                // A fourth word passes that object's Collider, as a trigger message expects. A
                // message that no script defines does nothing.
                case "send": Object(word[1]).SendMessage(word[2], word.Length > 3 ? Object(word[3]).GetComponent<Collider>() : null); return;
                case "show":
                    var t = Object(word[1]).transform;
                    Console.WriteLine($"{word[1]}: position {t.position}, rotation {t.eulerAngles}, {(t.gameObject.activeSelf ? "on" : "off")}");
                    return;
            }
        }
        catch (KeyNotFoundException e) { Console.WriteLine($"{e.Message}. {Commands}"); return; }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) { }
        // Reached when the first word matches no case or an argument is missing or malformed.
        Console.WriteLine($"Not understood: {line}. {Commands}");
    }

    /// <summary>
    /// Enum.TryParse also accepts a number such as "9", which gives an undefined KeyCode. IsDefined
    /// turns that into the same no-key error.
    /// </summary>
    static KeyCode Key(string name) => Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key) ? key : throw new KeyNotFoundException("No key " + name);
    /// <summary>
    /// Invariant culture makes "0.5" parse with a dot on any machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static GameObject Object(string name) => Scene.Find(name) ?? throw new KeyNotFoundException($"No {name} in the scene");
}
