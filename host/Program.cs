/*
 * The start: plays the engine's part. Keeps PlayerPrefs in the file named by the first argument
 * (prefs.txt by default), registers the two scenes, loads the menu and runs frames on the commands
 * read from standard input, one a line:
 *   wait SECONDS                  runs frames for that much game time, 50 a second
 *   click OBJECT METHOD [ARG]     calls a public method of a component on the object, as a button does
 *   key KEY down|up               presses or releases a key, seen in the next frame
 *   mouse X                       holds the horizontal mouse movement at X
 *   tilt X                        makes the device a touch device, its tilt's x held at X
 *   show [OBJECT]                 prints the enabled Texts of active objects, or where the object is
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Open(args.Length > 0 ? args[0] : "prefs.txt");
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("! " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                for (int i = (int)Math.Round(Number(w[1]) * 50); i > 0; i--) Engine.Frame();
                break;
            case "click":
                Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "key":
                Input.Press(w[1], w[2] == "down");
                break;
            case "mouse":
                Input.mouseX = Number(w[1]);
                break;
            case "tilt":
                Input.tiltX = Number(w[1]);
                break;
            case "show":
                if (w.Length == 1) Show();
                else Where(string.Join(" ", w.Skip(1)));
                break;
            default:
                Console.WriteLine("! unknown command " + w[0]);
                break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>What a button does: calls the first public method of that name on the object's components.</summary>
    public static void Click(string objectName, string method, string argument = null)
    {
        var go = Engine.Objects.FirstOrDefault(g => g.name == objectName)
            ?? throw new ArgumentException("no object " + objectName);
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            var p = m.GetParameters();
            m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(argument, p[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        throw new ArgumentException("no method " + method + " on " + objectName);
    }

    static void Show()
    {
        foreach (var t in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()))
            if (t.enabled) Console.WriteLine(t.gameObject.name + ": " + t.text);
    }

    static void Where(string objectName)
    {
        foreach (var g in Engine.Objects.Where(g => g.name == objectName))
            Console.WriteLine(objectName + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position);
    }
}
