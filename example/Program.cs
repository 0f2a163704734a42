// The host example: does the engine's part for the game's scripts. It loads the main menu, then
// reads one command a line from standard input (see the README) and prints what happens.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Lets Resolve reach private and static members as well as public instance ones, so "set" and
    /// "print" can reach a script's private inspector fields or a class's statics such as
    /// Timer_Script.startRace.
    /// </summary>
    const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main()
    {
        Scenes.Boot();
        string line;
        // The loop ends at the end of input or when Run returns false, which only "quit" does; any
        // other command, even a failing one, keeps it reading.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    // Carries out one command; false for quit.
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        // Everything after the command word, trimmed, is the argument text: for "load
        // gamePlayScene " it is "gamePlayScene". Commands that take a single name or a dotted path
        // use it, so spaces inside it survive.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        // Any failure inside a command, such as a bad number, a missing argument word or an
        // unknown object, is caught below and printed, and the loop goes on.
        try
        {
            switch (words[0])
            {
                case "load":
                    Application.LoadLevel(rest);
                    EngineHost.LoadPending();
                    break;
                case "frames":
                    for (int i = int.Parse(rest); i > 0; i--)
                        EngineHost.Frame();
                    break;
                case "key":
                case "release":
                    // One case serves both commands: the flag is true for "key" and false for
                    // "release". The name must match a KeyCode member exactly, for example
                    // "Escape".
                    EngineHost.PressKey(Enum.Parse<KeyCode>(rest), words[0] == "key");
                    break;
                case "axis":
                    EngineHost.SetAxis(words[1], Number(words[2]));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(Number(rest), 0, 0);
                    break;
                case "click":
                    EngineHost.Click(Number(words[1]), Number(words[2]));
                    break;
                case "hold":
                    EngineHost.Hold(rest == "off" ? null : new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "trigger":
                case "stay":
                case "exit":
                    GameObject a = Find(words[1]), b = Find(words[2]);
                    string method = words[0] == "trigger" ? "OnTriggerEnter" : words[0] == "stay" ? "OnTriggerStay" : "OnTriggerExit";
                    // Each object gets the message with the other's collider as argument, so
                    // scripts on both sides see the trigger.
                    EngineHost.Notify(a, method, b.collider);
                    EngineHost.Notify(b, method, a.collider);
                    break;
                case "collide":
                case "touch":
                    // Words after the two object names are child names under the first object,
                    // found by path: "collide PlayerCar1 Enemy_AICar01 FL_Collider" gives one
                    // contact on PlayerCar1/FL_Collider.
                    Collide(Find(words[1]), Find(words[2]), words.Skip(3).Select(part => Find(words[1] + "/" + part)).ToArray(),
                        words[0] == "collide" ? "OnCollisionEnter" : "OnCollisionStay");
                    break;
                case "send":
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "set":
                    // The last word is the value and the text before its space is the path, as in
                    // "set Timer_Script.timer 2.5"; with no space at all the Substring throws and
                    // the catch reports it.
                    var (owner, member) = Resolve(rest.Substring(0, rest.LastIndexOf(' ')));
                    var type = member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
                    var value = Parse(words[^1], type);
                    if (member is FieldInfo settable)
                        settable.SetValue(owner, value);
                    else
                        ((PropertyInfo)member).SetValue(owner, value);
                    break;
                case "print":
                    var (target, info) = Resolve(rest);
                    EngineHost.Print($"{rest} = {Format(Get(target, info))}");
                    break;
                case "gui":
                    GUI.drawn.ForEach(EngineHost.Print);
                    break;
                case "prefs":
                    foreach (var key in new[] { "Sound", "SelectedPlayerCar", "progressBarWidth_Sound", "progressBarWidth_FX" })
                        if (PlayerPrefs.HasKey(key))
                            EngineHost.Print($"{key} = {PlayerPrefs.GetInt(key)}");
                    break;
                case "quit":
                    return false;
                default:
                    EngineHost.Print("Unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            EngineHost.Print($"Cannot do \"{line}\": {e.Message}");
        }
        return true;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string path) => EngineHost.Find(path, true) ?? throw new ArgumentException("no object " + path);

    // OnCollision* on a's scripts, contact points on a's parts (default a itself), and on b's.
    static void Collide(GameObject a, GameObject b, GameObject[] parts, string method)
    {
        var contacts = (parts.Length > 0 ? parts : new[] { a }).Select(p => new ContactPoint { thisCollider = p.collider });
        EngineHost.Notify(a, method, new Collision { collider = b.collider, contacts = contacts.ToArray() });
        EngineHost.Notify(b, method, new Collision { collider = a.collider, contacts = new[] { new ContactPoint { thisCollider = b.collider } } });
    }

    // "Object.Component.member[.member]" or "Class.member[.member]", to the last member's owner.
    static (object owner, MemberInfo member) Resolve(string path)
    {
        // Three or more names that begin with an object's name read as object, component, members;
        // "GameObject" as the component name means the object itself.
        var names = path.Split('.');
        var go = names.Length > 2 ? EngineHost.Find(names[0], true) : null;
        object owner = go == null ? null : names[1] == "GameObject" ? go : go.GetComponent(names[1]) ?? throw new ArgumentException("no component " + names[1]);
        // Otherwise the first name is a class, searched among the types of the assemblies holding
        // Timer_Script and GameObject, and the owner stays null, so the members must be static:
        // "Timer_Script.startRace" gives (null, startRace).
        var type = owner?.GetType() ?? new[] { typeof(Timer_Script), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == names[0]) ?? throw new ArgumentException("no class " + names[0]);
        MemberInfo member = null;
        foreach (var name in names.Skip(go == null ? 1 : 2))
        {
            // Each earlier member is read to become the next owner, and a null on the way stops
            // with an error; the last member is returned unread so "set" can write it.
            if (member != null)
            {
                owner = Get(owner, member);
                type = owner?.GetType() ?? throw new ArgumentException(name + " of null");
            }
            member = (MemberInfo)type.GetField(name, AnyMember) ?? type.GetProperty(name, AnyMember) ?? throw new ArgumentException("no member " + name);
        }
        return (owner, member);
    }

    static object Get(object owner, MemberInfo member) =>
        member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);

    static object Parse(string text, Type type)
    {
        // A Vector3 is written as three comma-separated numbers with no spaces, such as "1,2,3",
        // because the command line splits on spaces.
        if (type == typeof(Vector3))
        {
            var xyz = text.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        if (type == typeof(bool))
            return bool.Parse(text);
        // Strings pass as they are; any other type is parsed as a float and converted, so an int
        // field given "2.7" gets 3.
        return type == typeof(string) ? text : Convert.ChangeType(Number(text), type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Any collection other than a string prints as bracketed items, each formatted the same way,
    /// so a float array shows as "[1, 2.5]".
    /// </summary>
    static string Format(object value) =>
        value is IEnumerable items && !(value is string) ? "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]"
        : Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
}
