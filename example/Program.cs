using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: starts in the Menu scene, steps frames of 0.02 s on an 850 x 480 screen, and takes one
/// typed command a line (see the README). --android makes the scripts read touches instead of keys;
/// --prefs FILE keeps the saved data in FILE instead of playerprefs.txt.
/// </summary>
public static class Program
{
    public const float Step = 0.02f;

    public static void Main(string[] args)
    {
        if (args.Contains("--android")) SystemInfo.operatingSystem = "Android OS";
        int prefs = Array.IndexOf(args, "--prefs");
        if (prefs >= 0) PlayerPrefs.path = args[prefs + 1];
        Start("Menu");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string rest = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait": Wait(Number(words[1])); break;
                case "hold": Hold(words.Skip(1).ToArray()); break;
                case "touch":
                    if (words.Length == 1) Input.touches.Clear();
                    else Input.touches.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])) });
                    break;
                case "click":
                    if (words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x)) Click(x, Number(words[2]));
                    else if (!Click(rest)) Console.WriteLine("no button: " + rest);
                    break;
                case "show": Show(); break;
                case "objects": foreach (GameObject root in GameObject.roots) Print(root.transform, ""); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
    }

    /// <summary>Registers the scenes, loads the first one and runs its first, timeless frame.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Application.Frame(0);
        Application.Frame(0);
    }

    /// <summary>Runs frames for this many seconds, or until the program quits.</summary>
    public static void Wait(float seconds)
    {
        for (int frames = (int)Math.Round(seconds / Step); frames > 0 && !Application.quitting; frames--) Application.Frame(Step);
    }

    /// <summary>Holds these keys, and only these, from now on.</summary>
    public static void Hold(params string[] keys)
    {
        Input.keys.Clear();
        Input.keys.UnionWith(keys);
    }

    /// <summary>Clicks a point, from the top-left corner, and runs one frame.</summary>
    public static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        Application.Frame(Step);
    }

    /// <summary>Clicks the middle of the button with this text in the last GUI pass; false if there is none.</summary>
    public static bool Click(string text)
    {
        var button = GUI.drawn.LastOrDefault(item => item.kind == "button" && item.text == text);
        if (button.kind == null) return false;
        Click(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
        return true;
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (var (kind, text, rect, fontSize) in GUI.drawn)
            Console.WriteLine(kind == "label" ? $"label \"{text}\" size {fontSize}"
                : text != "" ? $"{kind} {text}"
                : FormattableString.Invariant($"{kind} at ({rect.x:F0}, {rect.y:F0}) size {rect.width:F0} x {rect.height:F0}"));
    }

    static void Print(Transform transform, string indent)
    {
        string line = $"{indent}{transform.name} at {transform.position} turned {transform.rotation.eulerAngles}";
        Renderer renderer = transform.renderer;
        if (renderer != null) line += $", renderer {(renderer.enabled ? "on" : "off")}" + (renderer.material != null ? " " + renderer.material.name : "");
        AudioSource audio = transform.audio;
        if (audio != null) line += FormattableString.Invariant($", audio {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume:0.##} pitch {audio.pitch:0.##}");
        Console.WriteLine(line);
        foreach (Transform child in transform) Print(child, indent + "  ");
    }
}
