// The start: does the Unity player's part for the scripts in src/. It builds the scenes (Scenes.cs),
// loads menuScene, runs its first frame, then reads typed commands from standard input, one a line,
// and echoes each with what it prints. It ends at end of input, on quit, or when the game quits.
using System;
using System.Linq;
using System.Reflection;
using CnControls;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("menuScene");
        Engine.Frame();
        for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            try
            {
                if (!Run(line)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>An object of the scene by name; "name#2" is the second of that name.</summary>
    public static GameObject Find(string name, bool activeOnly = false)
    {
        var parts = name.Split('#');
        return Engine.scene.Where(g => g.name == parts[0] && (!activeOnly || g.activeInHierarchy))
            .Skip(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).FirstOrDefault() ?? throw new Exception("no object " + name);
    }

    /// <summary>Runs one typed command; false for quit.</summary>
    public static bool Run(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (a.FirstOrDefault())
        {
            case "call": Press(Find(a[1], true), a[2], a.Skip(3).ToArray()); break;
            case "frames": Engine.Frames(int.Parse(a[1])); break;
            case "drag": Object.FindObjectOfType<Touchpad>().OnDrag(F(1), F(2)); break;
            case "release": Object.FindObjectOfType<Touchpad>().OnPointerUp(); break;
            case "aim": Find("Crosshair").transform.position = new Vector3(F(1), F(2), 0); break;
            case "put": Find(a[1]).transform.position = new Vector3(F(2), F(3), F(4)); break;
            case "load": Engine.Load(a[1]); break;
            case "show": Show(); break;
            case "quit": return false;
            case null: break;
            default: Console.WriteLine("commands: call <object> <method> [arg], frames <n>, drag <dx> <dy>, release, aim <x> <y>, put <object> <x> <y> <z>, load <scene>, show, quit"); break;
        }
        return true;
    }

    /// <summary>A button press: the method of a script on the object, else of the script in the scene that has it.</summary>
    static void Press(GameObject button, string method, string[] args)
    {
        if (button.GetComponent<Button>() is Button b && !b.interactable)
        {
            Console.WriteLine(button.name + " is not interactable");
            return;
        }
        var target = button.components.OfType<MonoBehaviour>().Concat(Object.FindObjectsOfType<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().GetMethod(method) != null) ?? throw new Exception("no script has " + method);
        var m = target.GetType().GetMethod(method);
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray(), null);
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.sceneName}, time scale {Time.timeScale}");
        foreach (var g in Engine.scene.Where(g => g.activeInHierarchy))
        {
            var t = g.transform;
            var s = "  " + g.name + (t.position.magnitude > 0 ? " at " + t.position : "") + (t.rotation.w < 0.9999f ? " facing " + t.forward : "")
                + (t.localScale.x != 1 ? $" scale {t.localScale.x:0.##}" : "");
            foreach (var c in g.components)
                s += c switch
                {
                    Text x when x.enabled => $" \"{x.text}\"",
                    Button x when !x.interactable => " (not interactable)",
                    Image x => $" fill {x.fillAmount:0.##}",
                    AudioSource x => $" played {x.plays}",
                    Animator x when x.triggers.Count > 0 => " triggers " + string.Join(",", x.triggers),
                    healthController x => $" health {x.currentHealth:0.#}",
                    HealthManager x => $" health {x.currentHealth:0.#}",
                    EnemyAI x => $" chase {x.chaseRange} attack {x.attackRange}" + (x.enabled ? " on" : " off"),
                    _ => ""
                };
            Console.WriteLine(s);
        }
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("events: " + string.Join("; ", FirebaseAnalytics.logged));
    }
}
