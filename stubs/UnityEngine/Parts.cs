/*
 * Stand-in for the game engine's devices and plain components (UnityEngine): the log, screen,
 * vibration, input as the host gives it, PlayerPrefs kept in a file, cameras, audio and renderers.
 * There is no screen, speaker or motor: what would be seen or heard is state, and sound and
 * vibration are written to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1080;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[vibration]");
    }

    /// <summary>Keys and the mouse as the host gives them; a press or release is seen in the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> nextDown = new HashSet<string>(), nextUp = new HashSet<string>();

        /// <summary>The horizontal mouse movement, held until the host changes it.</summary>
        public static float mouseX;

        /// <summary>The tilt's x on a touch device, held until the host changes it; null without touch.</summary>
        public static float? tiltX;

        public static bool touchSupported => tiltX.HasValue;
        public static Vector3 acceleration => new Vector3(tiltX ?? 0, 0, 0);

        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0f;

        public static void Press(string key, bool pressed) => (pressed ? nextDown : nextUp).Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(nextDown);
            up.UnionWith(nextUp);
            nextDown.Clear();
            nextUp.Clear();
        }
    }

    /// <summary>Saved integers, written to the file that the host opens at every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>Loads the file, if there is one; null keeps the values in memory only, starting empty.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                int i = line.LastIndexOf('=');
                values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Debug.Log("[sound] " + gameObject.name + " plays " + clip?.name);

        public void PlayDelayed(float delay) => Debug.Log("[sound] " + gameObject.name + " plays " + clip?.name + " in " + delay + " s");
    }

    public class SpriteRenderer : Behaviour
    {
    }

    /// <summary>Bool parameters, and one clip played each time its object becomes active.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>The clip's length and the method its end event calls on the object's behaviours; no clip while the name is null.</summary>
        public float clipLength;
        public string clipEndEvent;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }
}
