/*
 * Runs the game headless from a text console. Main points the save data at a folder, registers the
 * two scene builders, loads "menu", then feeds each line of standard input to Run until "quit" or
 * end of input. Run checks the command against the Usage table and turns it into engine-side
 * events: frames, axis and key input, trigger and collision messages, scrollbar drags, or a
 * reflective call. Call walks a dotted member path with Member, one segment at a time, and Format
 * prints the last value. A failing command only prints its error, and the loop goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TypeConverter = System.ComponentModel.TypeConverter;
using TypeDescriptor = System.ComponentModel.TypeDescriptor;

/// <summary>The engine's part: scenes, frames, physics contacts and UI events read from standard input.</summary>
public static class Program
{
    static readonly string[] Usage = { "show", "call TARGET.METHOD [ARG]", "frames N", "enter A B", "exit A B", "hit A B SPEED",
        "drag NAME VALUE|release", "axis NAME VALUE", "key KEY", "quit" };

    public static void Main(string[] args)
    {
        // With the invariant culture, float.Parse reads "0.5" and printed numbers use a dot,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument, when given, is the data folder handed to Host.Reset; otherwise a
        // "TruckGame" folder under local application data is used.
        Host.Reset(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TruckGame"));
        Application.bundleIdentifier = "com.example.trucks";
        // The "menu" and "game" builders are registered before the first load requests one.
        Scenes.Register();
        SceneManager.LoadScene("menu");
        string line;
        // Stops at end of input or at a line that is exactly "quit" once trimmed; Run itself has
        // no case for it.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception e)
            {
                // Members reached by reflection throw wrapped in a TargetInvocationException, so
                // the inner exception's message is shown instead; only one level is unwrapped.
                Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
            }
        }
        Host.Quit();
    }

    public static void Run(string line)
    {
        // Repeated spaces give no empty words; a blank line or one starting with # is ignored.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#"))
        {
            return;
        }
        string usage = Usage.FirstOrDefault(u => u.Split(' ')[0] == w[0]);
        // The required count is the number of usage words not in brackets. "hit A B SPEED" needs
        // 4, so "hit Truck1 Rock" fails with its usage, while "call X.Y" needs only 2.
        if (usage == null || w.Length < usage.Split(' ').Count(p => !p.StartsWith("[")))
        {
            throw new Exception(usage == null ? "unknown command " + w[0] + "; commands: " + string.Join(", ", Usage) : "usage: " + usage);
        }
        switch (w[0])
        {
            case "show": Show(); break;
            // Call gets the raw text after "call", not the split words, so an ARG keeps its inner
            // spaces.
            case "call": Call(line.Substring(4).Trim()); break;
            // A non-numeric count makes int.Parse throw, which Main prints as an error.
            case "frames": Host.Frames(int.Parse(w[1])); break;
            case "enter": Contact("OnTriggerEnter", Find(w[1]), Find(w[2]), 0); break;
            case "exit": Contact("OnTriggerExit", Find(w[1]), Find(w[2]), 0); break;
            case "hit": Contact("OnCollisionEnter", Find(w[1]), Find(w[2]), float.Parse(w[3])); break;
            case "drag": Drag(Find(w[1]), w[2]); break;
            case "axis": Host.SetAxis(w[1], float.Parse(w[2])); break;
            // Key names are matched without regard to case, so "escape" gives KeyCode.Escape.
            case "key": Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
        }
    }

    static GameObject Find(string name)
    {
        // Inactive objects, such as the car templates, are not found; a clone is found by its base
        // name.
        return Scenes.Find(name) ?? throw new Exception("no active object named " + name);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // An object with both an enabled Text and an enabled Button prints both lines; a button
        // that is not interactable is marked " off".
        foreach (GameObject go in Host.Objects().Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            Button button = go.GetComponent<Button>();
            if (text != null && text.enabled)
            {
                Console.WriteLine(go.name + ": " + text.text);
            }
            if (button != null && button.enabled)
            {
                Console.WriteLine("[" + go.name + "]" + (button.interactable ? "" : " off"));
            }
        }
    }

    // A trigger contact (speed 0) or a collision, sent to both objects about the other, as the physics engine does.
    static void Contact(string message, GameObject a, GameObject b, float speed)
    {
        // Both objects need a Collider; the first one missing is named in the error.
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        if (ca == null || cb == null)
        {
            throw new Exception((ca == null ? a : b).name + " has no collider");
        }
        bool hit = message == "OnCollisionEnter";
        // A Collision carries the other object and a relative velocity of +speed along z for a and
        // -speed for b, with one default contact so a handler can read contacts[0]. A trigger gets
        // the other's Collider instead. Objects with no handler for the message are skipped
        // silently.
        a.SendMessage(message, hit ? new Collision { gameObject = b, relativeVelocity = new Vector3(0, 0, speed), contacts = new ContactPoint[1] } : (object)cb, SendMessageOptions.DontRequireReceiver);
        b.SendMessage(message, hit ? new Collision { gameObject = a, relativeVelocity = new Vector3(0, 0, -speed), contacts = new ContactPoint[1] } : (object)ca, SendMessageOptions.DontRequireReceiver);
    }

    // Sets a Scrollbar or Slider; a crane scrollbar is held while dragged, "release" lets it go.
    static void Drag(GameObject go, string value)
    {
        LoggingTruckManipulatorScrollbar held = go.GetComponent<LoggingTruckManipulatorScrollbar>();
        Scrollbar scrollbar = go.GetComponent<Scrollbar>();
        Slider slider = go.GetComponent<Slider>();
        // "release" only acts on a crane scrollbar; on any other object the word reaches
        // float.Parse below and fails with a format error.
        if (value == "release" && held != null)
        {
            held.OnPointerUp(null);
            return;
        }
        if (scrollbar == null && slider == null)
        {
            throw new Exception(go.name + " has no Scrollbar or Slider");
        }
        if (held != null)
        {
            // The crane scrollbar is pressed before its value changes and stays pressed until a
            // later "drag NAME release".
            held.OnPointerDown(null);
        }
        // When an object has both, the Scrollbar is set and the Slider is left alone.
        if (scrollbar != null)
        {
            scrollbar.value = float.Parse(value);
        }
        else
        {
            slider.value = float.Parse(value);
        }
    }

    // TARGET.MEMBER[.MEMBER...] [ARG]: TARGET is an active object (with its components) or the first active
    // component of that type; the last member is a method (ARG converted to its parameter), a field, a
    // property, a list index or a component type of an object, and a value it gives is printed.
    static void Call(string s)
    {
        // space is the first blank after the first dot. "A.B.C 5" gives target "A", path ["B",
        // "C"] and arg "5"; with no blank, the whole rest is the path.
        int dot = s.IndexOf('.'), space = s.IndexOf(' ', Math.Max(dot, 0));
        if (dot < 0)
        {
            throw new Exception("usage: call TARGET.METHOD [ARG]");
        }
        string target = s.Substring(0, dot), arg = space < 0 ? null : s.Substring(space + 1).Trim();
        string[] path = (space < 0 ? s.Substring(dot + 1) : s.Substring(dot + 1, space - dot - 1)).Split('.');
        GameObject go = Scenes.Find(target);
        IEnumerable<Component> live = Host.Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>());
        // For an object name, the object and then each of its components are tried in order for
        // the first segment; otherwise only the first active component whose type name equals
        // target is tried.
        List<object> owners = go != null ? new List<object> { go }.Concat(go.GetComponents<Component>()).ToList()
            : live.Where(c => c.GetType().Name == target).Take(1).Cast<object>().ToList();
        if (owners.Count == 0)
        {
            throw new Exception("no active object or component " + target);
        }
        for (int i = 0; i < path.Length; i++)
        {
            object value = null;
            // Only the last segment gets ARG; earlier ones must be members that take no argument.
            string a = i == path.Length - 1 ? arg : null;
            if (!owners.Any(o => Member(o, path[i], a, ref value)))
            {
                throw new Exception("no public " + path[i] + (a != null ? " taking " + a : "") + " on " + target);
            }
            // Member returns typeof(void) for a void method, so nothing is printed then; a null
            // result still prints "= null".
            if (i == path.Length - 1 && value != (object)typeof(void))
            {
                Console.WriteLine("= " + Format(value));
            }
            // The next segment is resolved on the value just found, and on nothing else.
            owners = new List<object> { value };
        }
    }

    /// <summary>
    /// Tries, in order: a list index, a component of a GameObject named by its type, public methods
    /// with that name, then a field or a non-indexed property. The first that applies sets value
    /// and returns true.
    /// </summary>
    static bool Member(object o, string name, string arg, ref object value)
    {
        const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        Type t = o == null ? typeof(void) : o.GetType();
        int index;
        if (o is IList && int.TryParse(name, out index) && arg == null)
        {
            value = ((IList)o)[index];
            return true;
        }
        Component named = o is GameObject ? ((GameObject)o).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name) : null;
        if (named != null && arg == null)
        {
            value = named;
            return true;
        }
        // Overloads with fewer parameters come first, so a parameterless one wins when no ARG is
        // given.
        foreach (MethodInfo m in t.GetMethods(all).Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length))
        {
            ParameterInfo[] ps = m.GetParameters();
            TypeConverter converter = ps.Length == 1 ? TypeDescriptor.GetConverter(ps[0].ParameterType) : null;
            // Without ARG, a method is called with every argument null, so one with any value-type
            // parameter is passed over. With ARG, only one-parameter methods whose type converter
            // accepts the text qualify, such as "5" for an int parameter.
            if (arg == null ? ps.Any(p => p.ParameterType.IsValueType) : converter == null || !converter.IsValid(arg))
            {
                continue;
            }
            object result = m.Invoke(m.IsStatic ? null : o, arg == null ? new object[ps.Length] : new[] { converter.ConvertFromInvariantString(arg) });
            // typeof(void) marks a void method so that Call prints nothing.
            value = m.ReturnType == typeof(void) ? typeof(void) : result;
            return true;
        }
        FieldInfo f = t.GetField(name, all);
        PropertyInfo p = t.GetProperty(name, all);
        // An ARG that matched no method fails here, since fields and properties take none; so does
        // a null owner or an indexer.
        if (arg != null || o == null || (f == null && (p == null || p.GetIndexParameters().Length > 0)))
        {
            return false;
        }
        // A field wins over a property of the same name; static ones are read without an instance.
        value = f != null ? f.GetValue(f.IsStatic ? null : o) : p.GetValue(p.GetGetMethod().IsStatic ? null : o);
        return true;
    }

    static string Format(object v)
    {
        // A destroyed Unity object compares equal to null and prints "null". Collections print as
        // [a, b], with each item formatted the same way, but strings and Transforms go through
        // ToString.
        return v == null || (v is UnityEngine.Object && (UnityEngine.Object)v == null) ? "null"
            : v is IEnumerable && !(v is string) && !(v is Transform) ? "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]" : v.ToString();
    }
}
