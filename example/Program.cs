// The start: plays the host's part. It builds scene 0, then reads one command a line and turns it
// into what the engine would deliver: frames, touches, button presses and contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// LoadLevel runs the builder stored for its index, so Register has to come first. Scene 0 is
    /// empty, so nothing runs until a 'level' line. Input ends when ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        LevelScene.Register();
        Application.LoadLevel(0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    public static void Execute(string line)
    {
        // Splitting drops empty entries, so extra spaces are harmless. A blank line, or one whose
        // first word starts with #, does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        try
        {
            switch (words[0])
            {
                case "level":
                    // What the menu's level button does.
                    GameManager.Instance.currentLevel = int.Parse(words[1]);
                    // currentLevel is set before the load, so it is in place when scene 1 is
                    // built.
                    Application.LoadLevel(1);
                    break;
                case "wait":
                    // 'wait 2.4' runs round(2.4 / 0.02) = 120 frames. Number uses the invariant
                    // culture, so the decimal point is a dot under any locale.
                    Engine.Run(Number(words[1]));
                    break;
                case "send":
                    Send(words);
                    break;
                case "stick":
                    // The axes live in a static dictionary, so they hold until the next stick
                    // line, across level loads too.
                    TouchControlsKit.InputManager.SetAxis("Joystick", "Horizontal", Number(words[1]));
                    TouchControlsKit.InputManager.SetAxis("Joystick", "Vertical", Number(words[2]));
                    break;
                // This guarded case must precede the plain 'show', which takes every line that
                // names objects. trackcounter reads 1 when it was never set.
                case "show" when words.Length == 1:
                    GameManager game = GameManager.Instance;
                    Console.WriteLine($"scene={Application.loadedLevel} time={Show(Time.time)} timeScale={Show(Time.timeScale)} " +
                        $"pause={AudioListener.pause} currentLevel={game.currentLevel} gameoverStatus={game.gameoverStatus} " +
                        $"Reward={game.Reward} nextMsg={game.nextMsg} trackcounter={PlayerPrefs.GetInt("trackcounter", 1)}");
                    break;
                case "show":
                    foreach (string name in words.Skip(1))
                        Show(Find(name));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad arguments: " + line);
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
            Console.WriteLine("no object named " + name);
        return found;
    }

    /// <summary>With a fourth word, the argument is a contact with a new object of that name and tag.</summary>
    static void Send(string[] words)
    {
        // With three words, as in 'send GC UpPressed', the method gets no argument, or null if it
        // takes one.
        GameObject target = Find(words[1]);
        if (target == null)
            return;
        if (words.Length < 4)
        {
            target.SendMessage(words[2]);
            return;
        }
        // The contact object joins the current scene and stays there until the next load.
        var other = new GameObject(words[3]) { tag = words[3] };
        // If any component's method of that name has a Collision first parameter, a Collision
        // wrapping the new object is sent; for every other method a new Collider on it is sent.
        bool collision = target.GetComponents<Component>().Any(c =>
            Engine.Method(c, words[2])?.GetParameters().FirstOrDefault()?.ParameterType == typeof(Collision));
        target.SendMessage(words[2], collision ? new Collision(other) : other.AddComponent<Collider>());
    }

    static void Show(GameObject shown)
    {
        if (shown == null)
            return;
        Console.WriteLine($"{shown.name} active={shown.activeSelf} pos={shown.transform.localPosition} rot={shown.transform.eulerAngles}");
        foreach (Component component in shown.GetComponents<Component>())
        {
            Type type = component.GetType();
            // Only public instance fields and properties of value types or string are listed, so
            // references such as GameObject or AudioSource fields are not printed.
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, f.FieldType, Value: f.GetValue(component)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => (p.Name, p.PropertyType, Value: p.GetValue(component))))
                .Where(m => m.Item2.IsValueType || m.Item2 == typeof(string))
                .Select(m => m.Name + "=" + Show(m.Value));
            Console.WriteLine("  " + type.Name + " " + string.Join(" ", values));
        }
    }

    /// <summary>
    /// Floats round to 3 places and become double. Adding 0.0 turns -0 into 0, so -0.0004 prints
    /// '0', not '-0'.
    /// </summary>
    static string Show(object value) =>
        value is float number ? (Math.Round(number, 3) + 0.0).ToString(CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
}
