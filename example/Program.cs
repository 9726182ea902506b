using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads MainMenu (or the scene named as the argument) and runs frames while it reads
/// commands from standard input, one a line.
/// </summary>
public static class Program
{
    public const string Help = "commands: press KEY | hold KEY[+KEY] SECONDS | wait SECONDS | look OBJECT | click OBJECT METHOD [ARG] | select OBJECT INDEX | show NAME";

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        Console.WriteLine(Help);
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Time.timeScale = 1f;
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "press":
                    EngineHost.Frame(new[] { Key(words[1]) });
                    EngineHost.Frame();
                    break;
                case "hold":
                    Frames(Seconds(words[2]), words[1].Split('+').Select(Key).ToArray());
                    break;
                case "wait":
                    Frames(Seconds(words[1]));
                    break;
                case "look":
                    Look(Find(words[1]));
                    break;
                case "click":
                    Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "select":
                    (Find(words[1]).GetComponent<Dropdown>() ?? throw new ArgumentException(words[1] + " has no Dropdown")).value = int.Parse(words[2]);
                    EngineHost.Frame();
                    break;
                case "show":
                    Show(words[1]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + ". " + Help);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine((e.InnerException ?? e).Message + ". " + Help);
        }
    }

    private static KeyCode Key(string name) =>
        name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0')
        : Enum.TryParse(name, true, out KeyCode key) ? key : throw new ArgumentException("no such key: " + name);

    private static int Seconds(string text) => (int)Math.Round(float.Parse(text, CultureInfo.InvariantCulture) * 60f);

    private static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(keys);
    }

    private static GameObject Find(string name) =>
        EngineHost.SceneObjects.FirstOrDefault(o => EngineHost.PathOf(o) == name)
        ?? EngineHost.SceneObjects.FirstOrDefault(o => o.name == name)
        ?? throw new ArgumentException("no such object: " + name);

    /// <summary>
    /// Turns the main camera to face the object in one frame, as moving the mouse would: FPSController
    /// takes Mouse Y as the pitch of the player's body and Mouse X as the yaw of the camera on it.
    /// </summary>
    private static void Look(GameObject target)
    {
        Transform camera = Camera.main.transform, body = camera.parent;
        Vector3 toTarget = target.transform.position - body.position, eye = camera.localPosition;
        float reach = (float)Math.Sqrt(toTarget.y * toTarget.y + toTarget.z * toTarget.z);
        // Two pitches put the target in the camera's sweep; the one within 90 degrees is taken. Beside
        // the player at eye level or below, no pitch centres it: it then looks level.
        float pitch = 0f;
        if (reach > eye.y)
        {
            float centre = Mathf.Atan2(toTarget.z, toTarget.y) * Mathf.Rad2Deg, turn = (float)Math.Acos(eye.y / reach) * Mathf.Rad2Deg;
            pitch = Mathf.Clamp(Mathf.Abs(centre - turn) <= 90f ? centre - turn : centre + turn, -90f, 90f);
        }
        Vector3 seen = Quaternion.Euler(-pitch, 0f, 0f) * toTarget - eye;
        float yaw = Mathf.Atan2(seen.x, seen.z) * Mathf.Rad2Deg;
        EngineHost.Frame(null, Mathf.DeltaAngle(camera.localEulerAngles.y, yaw), Mathf.DeltaAngle(body.localEulerAngles.x, pitch));
    }

    private static void Click(GameObject target, string method, string argument)
    {
        foreach (Component component in target.GetComponents<Component>())
        {
            MethodInfo info = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (info == null) continue;
            object[] args = argument == null ? new object[0]
                : new[] { Convert.ChangeType(argument, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            info.Invoke(component, args);
            EngineHost.Frame();
            return;
        }
        throw new ArgumentException(target.name + " has no public method " + method + (argument == null ? "()" : "(ARG)"));
    }

    /// <summary>An inspector: the object's place, state and fields, or an engine class's static settings.</summary>
    private static void Show(string name)
    {
        Type settings = typeof(Time).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.IsAbstract && t.IsSealed && t.IsPublic);
        if (settings != null)
        {
            foreach (PropertyInfo property in settings.GetProperties(BindingFlags.Static | BindingFlags.Public))
                Console.WriteLine("  " + property.Name + " = " + Format(property.GetValue(null)));
            return;
        }
        GameObject target = Find(name);
        Console.WriteLine(EngineHost.PathOf(target) + ": position " + target.transform.position + ", rotation " + target.transform.eulerAngles
            + (target.activeSelf ? ", active" : ", inactive") + ", tag " + target.tag + ", layer " + target.layer);
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var values = component.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Where(p => p.DeclaringType.Namespace?.StartsWith("UnityEngine") == true && p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + " = " + Format(p.GetValue(component))).ToList();
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                values.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    .Select(f => f.Name + " = " + Format(f.GetValue(component))));
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    private static string Format(object value) => value switch
    {
        null => "null",
        string text => "\"" + text + "\"",
        float number => number.ToString("0.##", CultureInfo.InvariantCulture),
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
