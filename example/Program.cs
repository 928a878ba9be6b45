/*
 * Drives the game's scripts on Host's frame loop: Run resets Host, installs Scenes.Build as the
 * scene builder, calls Scenes.Boot and passes each non-empty line to Execute. Most commands set
 * engine input, a Config field or a method call and then run frames so the scripts react. Clicks,
 * keys and GUI clicks last one frame, while a touch lasts until release. Show prints the object
 * tree depth-first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using JigsawPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity host: reads one command a line ("#" starts a comment), feeds the input, runs
/// the frames and prints what the scene holds.
/// </summary>
public static class Program
{
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // float.Parse and Convert.ChangeType then read '.' as the decimal point on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Host.BuildScene = Scenes.Build;
        Scenes.Boot();
        for (string line; (line = input.ReadLine()) != null;)
        {
            // Example: "click 10 20 # press" gives the command click with args 10 and 20; blank or
            // comment-only lines give no words.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0) Execute(words[0], words.Skip(1).ToArray());
        }
    }

    static void Execute(string command, string[] args)
    {
        switch (command)
        {
            case "scene":
                SceneManager.LoadScene(args[0]);
                // LoadScene only queues the name: frame one ends by killing the roots not kept and
                // building the scene, and frame two Starts and updates the new behaviours.
                Frames(2);
                break;
            case "screen":
                Screen.SetResolution(int.Parse(args[0]), int.Parse(args[1]), true);
                break;
            case "config":
                var field = typeof(Config).GetField(args[0]);
                // An enum field takes a member name and any other type goes through
                // Convert.ChangeType, as in "config CurrentTheme 2" or "config GameMode Classic".
                field.SetValue(Config.sharedConfig, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, args[1]) : Convert.ChangeType(args[1], field.FieldType));
                break;
            case "mute":
                Scenes.music.mute = true;
                break;
            case "click":
                Input.mousePosition = new Vector3(float.Parse(args[0]), float.Parse(args[1]), 0);
                Input.mouseDown = true;
                Frames(1);
                Input.mouseDown = false;
                // The button comes up in the next frame.
                Frames(1);
                break;
            case "touch":
                Input.touch = new Vector2(float.Parse(args[0]), float.Parse(args[1]));
                Frames(1);
                break;
            case "release":
                Input.touch = null;
                Frames(1);
                break;
            case "key":
                Input.key = Enum.Parse<KeyCode>(args[0]);
                Frames(1);
                Input.key = null;
                break;
            case "call":
                Call(args);
                Frames(1);
                break;
            case "gui":
                // Button returns true where its text equals the joined arguments, so "gui Play
                // again" presses "Play again".
                GUILayout.click = string.Join(" ", args);
                Frames(1);
                GUILayout.click = null;
                break;
            case "wait":
                // At 1/64 s a frame, "wait 0.5" runs 32 frames, and "wait 0.01" rounds 0.64 up to
                // one frame.
                Frames((int)Math.Round(float.Parse(args[0]) / Time.deltaTime));
                break;
            case "show":
                // With no name every root is printed, then the GUI drawn in the last frame; with a
                // name, only the first depth-first match and its subtree are printed. Prefabs are
                // not roots.
                foreach (var go in args.Length == 0 ? Host.Roots : All().Where(o => o.name == args[0]).Take(1)) Show(go, "");
                if (args.Length == 0) GUILayout.drawn.ForEach(Console.WriteLine);
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    static System.Collections.Generic.IEnumerable<GameObject> All() => Host.Roots.SelectMany(Tree);

    static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go) =>
        new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)));

    // A UI button or an animation event: the named object's component method, with its argument.
    static void Call(string[] args)
    {
        // Finds the first object of that name in tree order, then its first MonoBehaviour with a
        // public method so named; only args[2] is passed, converted to the first parameter's type.
        var go = All().FirstOrDefault(o => o.name == args[0]);
        var target = go?.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(args[1]) != null);
        if (target == null)
        {
            Console.WriteLine("no method " + args[1] + " on " + args[0]);
            return;
        }
        var method = target.GetType().GetMethod(args[1]);
        var parameters = method.GetParameters();
        try
        {
            method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(args[2], parameters[0].ParameterType) });
        }
        catch (Exception e)
        {
            // Reflection wraps the script's exception, so the inner one is logged.
            Debug.LogError(e.GetBaseException());
        }
    }

    static void Show(GameObject go, string indent)
    {
        var t = go.transform;
        string line = indent + go.name + " " + Format(t.position) + " scale " + Format(t.localScale) + " rot " + Format(t.localEulerAngles);
        if (!go.activeSelf) line += " inactive";
        foreach (var c in go.GetComponents<Component>())
        {
            if (c is Text text) line += " text \"" + text.text + "\"";
            if (c is Image image) line += " image " + (image.sprite?.name ?? "none") + " color " + Format(image.color) + (image.enabled ? "" : " hidden");
            if (c is SpriteRenderer sprite) line += " sprite " + (sprite.sprite?.name ?? "none") + (sprite.enabled ? "" : " hidden");
            if (c is Animator animator) line += " animator " + animator.state + string.Concat(animator.bools.Select(b => " " + b.Key + "=" + b.Value));
        }
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child.gameObject, indent + "  ");
    }

    static string Format(Vector3 v) => "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";

    static string Format(Color c) => "(" + Number(c.r) + ", " + Number(c.g) + ", " + Number(c.b) + ", " + Number(c.a) + ")";

    /// <summary>
    /// Rounds to two places; adding 0.0 turns the negative zero that rounding -0.001 gives into
    /// plain zero.
    /// </summary>
    static string Number(float f) => (Math.Round(f, 2) + 0.0).ToString(CultureInfo.InvariantCulture);
}
