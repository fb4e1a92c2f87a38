/*
 * Turns each text line into one engine action. Run splits the line into words and dispatches on
 * the first one: Find resolves object names, Click calls component methods by reflection, Send
 * delivers engine messages, and Show describes an object's state. Key, touch and frame commands go
 * straight to Host. Numbers are read with the invariant culture, so "1.5" parses the same on every
 * locale. Three kinds of malformed input are reported as a bad command instead of ending the loop
 * that feeds Run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

//<summary>
//The typed commands of the start: what a button, a contact, a key or a touch does in the engine.
//</summary>
public static class Commands
{
    public static void Run(string line)
    {
        // Repeated spaces produce no empty words, so a blank or all-space line becomes an empty
        // array.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Empty lines, and lines whose first word starts with #, are treated as comments and do
        // nothing.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                // Word 1 names the object, word 2 the method, and every later word is an argument.
                // A missing object or method word throws IndexOutOfRangeException, which is caught
                // below.
                case "click":   Click(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                // The fourth word, the other object of a trigger or collision, is optional and is
                // null when left out.
                case "send":    Send(Find(words[1]), words[2], words.Length > 3 ? Find(words[3]) : null); break;
                // Enum.Parse takes the key's name as KeyCode spells it and throws
                // ArgumentException for an unknown name.
                case "key":     Host.PressKey(Enum.Parse<KeyCode>(words[1])); break;
                // Always finger 0. Word 3 is a TouchPhase name, so "touch 100 200 Began" starts a
                // touch at (100, 200).
                case "touch":   Host.Touch(new Touch { fingerId = 0, position = new Vector2(Number(words[1]), Number(words[2])), phase = Enum.Parse<TouchPhase>(words[3]) }); break;
                case "frames":  Host.Frames(int.Parse(words[1])); break;
                case "show":    Console.WriteLine(Show(Find(words[1]))); break;
                case "quit":    Application.Quit(); break;
                default:        Console.WriteLine("Unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            // Only these three exception kinds are reported here. Any other exception, including
            // OverflowException from an out-of-range frame count, leaves Run.
            Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so the decimal separator is always ".".
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    /// <summary>
    /// Writes floats with "." regardless of locale, matching what Number reads.
    /// </summary>
    static string Write(float value) => value.ToString(CultureInfo.InvariantCulture);

    // "name#2" is the second object of that name.
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // "name#3" gives the parts "name" and "3", so nth is 3. A name without # gives nth 1.
        int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        // Matches exact names in the order Host.SceneObjects yields them and skips nth - 1 of
        // them. Too few matches throws ArgumentException, which Run reports.
        return Host.SceneObjects().Where(g => g.name == parts[0]).Skip(nth - 1).FirstOrDefault() ?? throw new ArgumentException("no object named " + name);
    }

    // What a button's onClick does: calls that public method of a component of the object, with
    // the arguments read as the method's parameter types (a vector as x,y,z; optional parameters
    // may be left out). A value the method returns is printed.
    public static void Click(GameObject target, string method, params string[] args)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method))
            {
                ParameterInfo[] p = m.GetParameters();
                // Every slot starts at its parameter's default, or null if there is none. Omitted
                // optional parameters keep their defaults, and only the first args.Length slots
                // are overwritten.
                object[] values = p.Select(q => q.HasDefaultValue ? q.DefaultValue : null).ToArray();
                // An overload is rejected when it has fewer parameters than arguments, when any
                // parameter past the supplied ones has no default, or when any argument fails to
                // read as its parameter's type. The next overload or component is then tried.
                if (p.Length < args.Length || p.Skip(args.Length).Any(q => !q.HasDefaultValue)
                    || Enumerable.Range(0, args.Length).Any(i => !TryRead(args[i], p[i].ParameterType, out values[i])))
                {
                    continue;
                }
                try
                {
                    // Exceptions thrown inside the method arrive wrapped in
                    // TargetInvocationException and are logged, not passed to Run.
                    object result = m.Invoke(c, values);
                    if (m.ReturnType != typeof(void))
                    {
                        Console.WriteLine(method + " returned " + result);
                    }
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                // Stops at the first overload that binds, in component order then method order,
                // even if its call threw.
                return;
            }
        }
        // Reached when no component has a public method of that name that the arguments fit.
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static bool TryRead(string arg, Type type, out object value)
    {
        value = null;
        // Only int, float, bool, string and Vector3 parameters can be read. Any other type leaves
        // value null, and the overload is rejected.
        if (type == typeof(int) && int.TryParse(arg, out int i)) value = i;
        else if (type == typeof(float) && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) value = f;
        else if (type == typeof(bool) && bool.TryParse(arg, out bool b)) value = b;
        else if (type == typeof(string) && !int.TryParse(arg, out _)) value = arg;
        else if (type == typeof(Vector3) && arg.Split(',') is string[] xyz && xyz.Length == 3) value = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
        // Null marks a failed read; every successful branch stores a non-null boxed value.
        return value != null;
    }

    // An engine message: a trigger gets the other's collider, a collision a contact with it. The
    // gizmos it draws are printed.
    public static void Send(GameObject target, string message, GameObject other)
    {
        object arg = null;
        // Messages starting OnTrigger get the other object's Collider, those starting OnCollision
        // get a new Collision built from it, and all others get no argument.
        if (message.StartsWith("OnTrigger"))
        {
            arg = other.GetComponent<Collider>();
        }
        else if (message.StartsWith("OnCollision"))
        {
            arg = new Collision(other);
        }
        // Cleared first, so only the gizmo shapes drawn while handling this message are printed.
        Gizmos.drawn.Clear();
        // An empty array is passed when the message takes no argument.
        Host.Send(target, message, arg == null ? new object[0] : new[] { arg });
        foreach (string shape in Gizmos.drawn)
        {
            Console.WriteLine("Gizmo " + shape);
        }
    }

    public static string Show(GameObject go)
    {
        // The layer appears only when it is not 0, and the static flag only when it is set.
        string text = go.name + ": active " + go.activeInHierarchy + " (self " + go.activeSelf + ")"
            + (go.layer != 0 ? ", layer " + go.layer : "") + (go.isStatic ? ", static True" : "");
        foreach (Component c in go.GetComponents<Component>())
        {
            // A component matches the first case whose type and condition fit. Components of other
            // types add nothing.
            switch (c)
            {
                case Text t:    text += ", Text \"" + t.text + "\"" + (t.color != Color.white ? " colour " + t.color : ""); break;
                case Image i:   text += ", Image fill " + Write(i.fillAmount) + " enabled " + i.enabled; break;
                case Button b:  text += ", Button interactable " + b.interactable + " enabled " + b.enabled; break;
                case Slider s:  text += ", Slider " + Write(s.value) + " of " + Write(s.maxValue); break;
                case AudioSource a: text += ", AudioSource playing " + a.isPlaying + " mute " + a.mute + ", listener paused " + AudioListener.pause; break;
                case VehicleController v: text += ", VehicleController steer " + Write(v.steerInput) + " throttle " + Write(v.throttleInput) + " brake " + Write(v.brakeInput) + " handbrake " + Write(v.handbrakeInput); break;
                case NavMeshAgent n: text += ", NavMeshAgent speed " + Write(n.speed) + " destination " + n.destination; break;
                // A tween is listed only once it has recorded a play.
                case DOTweenAnimation d when d.LastPlay != "": text += ", tween " + d.LastPlay; break;
                case Rigidbody r: text += ", Rigidbody kinematic " + r.isKinematic + " gravity " + r.useGravity; break;
                // Renderers without a shared material are skipped.
                case Renderer r when r.sharedMaterial != null: text += ", material " + r.sharedMaterial.name + " colour " + r.sharedMaterial.color; break;
                // Appends every entry of the shared GUI.drawn list with its texture name and
                // angle, rather than anything read from this component.
                case ManagerOnTruck: text += string.Concat(GUI.drawn.Select(d => ", drawn " + d.texture.name + " angle " + Write(d.angle))); break;
            }
        }
        return text;
    }
}
