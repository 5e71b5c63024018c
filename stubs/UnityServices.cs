// Stand-in for Unity's saved settings, scene loading, resources, screen, application, log, random
// numbers, sound, animation and UI widgets: in memory, printing what a device would show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.json into a new asset object with a component of that type, fields filled by name.</summary>
        public static Object Load(string path, Type type)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var root = new GameObject(Path.GetFileName(path));
            var component = root.AddComponent(type);
            Fill(component, JsonDocument.Parse(File.ReadAllText(file)).RootElement);
            Engine.Prefab(root);
            return component;
        }

        /// <summary>Numbers and text as they are; position and rotation (Euler degrees) to the transform; a Transform
        /// becomes a child object with that pose, an array of components one child object per element.</summary>
        static void Fill(Component target, JsonElement json)
        {
            foreach (var p in json.EnumerateObject())
            {
                float[] v = p.Value.ValueKind == JsonValueKind.Array && p.Value.GetArrayLength() == 3 && p.Value[0].ValueKind == JsonValueKind.Number
                    ? new[] { p.Value[0].GetSingle(), p.Value[1].GetSingle(), p.Value[2].GetSingle() } : null;
                if (p.Name == "position") { target.transform.position = new Vector3(v[0], v[1], v[2]); continue; }
                if (p.Name == "rotation") { target.transform.rotation = Quaternion.Euler(v[0], v[1], v[2]); continue; }
                var field = target.GetType().GetField(p.Name);
                var type = field.FieldType;
                if (type.IsArray)
                {
                    var items = Array.CreateInstance(type.GetElementType(), p.Value.GetArrayLength());
                    for (int i = 0; i < items.Length; i++) items.SetValue(Child(target, p.Name + i, type.GetElementType(), p.Value[i]), i);
                    field.SetValue(target, items);
                }
                else if (type == typeof(Transform)) field.SetValue(target, Child(target, p.Name, type, p.Value));
                else field.SetValue(target, p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : Convert.ChangeType(p.Value.GetDouble(), type));
            }
        }

        static Component Child(Component parent, string name, Type type, JsonElement json)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform);
            var c = type == typeof(Transform) ? g.transform : g.AddComponent(type);
            Fill(c, json);
            return c;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Application
    {
        /// <summary>The stand-in keeps what was opened and whether Quit was called, for the host and tests.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitCalled;
        public static void OpenURL(string url) { Console.WriteLine("[open] " + url); openedURLs.Add(url); }
        public static void Quit() { Console.WriteLine("[quit]"); quitCalled = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random numbers = new System.Random(1);
        public static int Range(int min, int max) => numbers.Next(min, max);
    }

    public class AudioSource : Behaviour
    {
        public int plays;
        public void Play() => plays++;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The named scene is built at the end of the frame, by the builder registered in Engine.builders.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.pending = name;
        public static void LoadSceneAsync(string name) => Engine.pending = name;
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public bool interactable = true; }
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public float fillAmount = 1; }
}

// Only named by the scripts' using lines.
namespace UnityEngine.Events { internal class Unused { } }
namespace UnityEngine.Advertisements { internal class Unused { } }
