using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part and no more: loads the root prefab that carries AppContextView and runs frames in real time until
/// Application.Quit or Ctrl-C. Between frames it reads a player's commands from standard input:
///   tree                  the active objects under the root, with each Text's content and each Button/Toggle
///   click path            taps the Button or Toggle at that path (as tree prints it: Name#2 is the second of a name)
///   input path text       types the text into the InputField at that path
///   wait seconds          lets that much game time pass before the next command
///   focus off|on          the game leaves the foreground, or comes back to it
///   quit                  ends
/// </summary>
public static class Program
{
    static GameObject _root;

    public static void Main(string[] args)
    {
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
        }) { IsBackground = true };
        reader.Start();

        _root = Object.Instantiate(Resources.Load<GameObject>("Main"));
        var clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (!PlayerLoop.quitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            PlayerLoop.RunFrame((float)(now - last));
            last = now;
            if (Time.time >= waitUntil && lines.TryTake(out var command))
            {
                Console.WriteLine("> " + command);
                waitUntil = Run(command.Trim());
            }
            Thread.Sleep(16);
        }
    }

    static double Run(string command)
    {
        string verb = command.Split(' ')[0];
        string rest = command.Length > verb.Length ? command.Substring(verb.Length + 1).Trim() : "";
        try
        {
            switch (verb)
            {
                case "tree":
                    var text = new StringBuilder();
                    Print(_root.transform, "", text);
                    Console.Write(text);
                    break;
                case "click":
                    if (!UnityEngine.EventSystems.EventSystem.Click(Find(rest).gameObject)) Console.WriteLine("nothing takes a tap at " + rest);
                    break;
                case "input":
                    int space = rest.IndexOf(' ');
                    Find(space < 0 ? rest : rest.Substring(0, space)).GetComponent<InputField>().text = space < 0 ? "" : rest.Substring(space + 1);
                    break;
                case "wait":
                    return Time.time + double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture);
                case "focus":
                    PlayerLoop.SendApplicationFocus(rest == "on");
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: tree | click <path> | input <path> <text> | wait <seconds> | focus off|on | quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot " + command + ": " + e.Message);
        }
        return 0;
    }

    // A path as tree prints it: names from the root, "Name#2" for the second active sibling of that name.
    static Transform Find(string path)
    {
        var found = _root.transform;
        foreach (var part in path.Split('/'))
        {
            int hash = part.LastIndexOf('#');
            string name = hash < 0 ? part : part.Substring(0, hash);
            int index = hash < 0 ? 1 : int.Parse(part.Substring(hash + 1));
            Transform next = null;
            foreach (Transform child in found)
            {
                if (child.gameObject.activeSelf && child.name == name && --index == 0) next = child;
            }
            found = next ?? throw new ArgumentException("no active object at " + path);
        }
        return found;
    }

    static void Print(Transform t, string path, StringBuilder text)
    {
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            seen[child.name] = seen.TryGetValue(child.name, out var n) ? n + 1 : 1;
            string childPath = path + child.name + (seen[child.name] > 1 ? "#" + seen[child.name] : "");
            var line = new StringBuilder(childPath);
            var label = child.GetComponent<Text>();
            if (label != null && label.text.Length > 0) line.Append("  \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            if (child.GetComponent<Button>() != null) line.Append("  [button]");
            var toggle = child.GetComponent<Toggle>();
            if (toggle != null) line.Append(toggle.isOn ? "  [toggle on]" : "  [toggle off]");
            var input = child.GetComponent<InputField>();
            if (input != null) line.Append("  [input \"").Append(input.text).Append("\"]");
            text.AppendLine(line.ToString());
            Print(child, childPath + "/", text);
        }
    }
}
