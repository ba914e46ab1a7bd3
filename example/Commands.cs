/*
 * The player's hands: typed commands fed to the engine stand-in as input, frames and button calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one typed line into input held across engine frames, then answers with a one-line status,
/// so each command both acts and reports what the screen shows afterwards.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Carries out one command and returns the status, or what went wrong.
    /// </summary>
    public static string Run(string line)
    {
        // Splitting on spaces and dropping empty entries lets repeated spaces pass, so "key  Space
        // 3" still gives three words; a blank line gives none.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            // A blank line runs nothing and only reports the status.
            return Status();
        }
        // Every case reads w by index without checking its length, so a line with too few words
        // throws IndexOutOfRangeException and is reported below as a missing argument.
        try
        {
            switch (w[0])
            {
                case "frames":
                    Engine.Frames(Int(w[1]));
                    break;
                case "key":
                    // With ignoreCase set, "space" and "Space" both parse; an unknown key name
                    // throws ArgumentException and is reported as a bad argument.
                    KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                    int held = Int(w[2]);
                    // The key is down for held frames, then released, and one more frame runs so
                    // scripts see the release: "key Space 3" runs four frames in all.
                    Input.SetKey(key, true);
                    Engine.Frames(held);
                    Input.SetKey(key, false);
                    Engine.Frame();
                    break;
                case "drag":
                    // Integer division fixes the start of every drag: on an 800 x 480 screen it is
                    // (200, 160), and "drag 100 0 10" ends at (300, 160).
                    Vector3 start = new Vector3(Screen.width / 4, Screen.height / 3, 0);
                    Vector3 end = start + new Vector3(Int(w[1]), Int(w[2]), 0);
                    int frames = Int(w[3]);
                    // One frame pressed at start, then a jump straight to end held for the given
                    // frames, then release and one frame; no points between start and end are
                    // visited.
                    Hand(start, true);
                    Engine.Frame();
                    Hand(end, true);
                    Engine.Frames(frames);
                    Hand(end, false);
                    Engine.Frame();
                    break;
                case "click":
                    // Click points are absolute screen pixels, in the same units as the button
                    // positions the scenes list.
                    Vector3 point = new Vector3(Int(w[1]), Int(w[2]), 0);
                    Hand(point, true);
                    Engine.Frame();
                    Hand(point, false);
                    // Two frames after the release, rather than one, give whatever the release
                    // sets off a further frame before the status is read.
                    Engine.Frames(2);
                    break;
                case "call":
                    // The optional fourth word becomes the single argument; without it, only
                    // methods with no parameters are matched.
                    string error = Call(w[1], w[2], w.Length > 3 ? w[3] : null);
                    if (error != null)
                    {
                        // A failed lookup returns its message at once, without running a frame or
                        // reporting the status.
                        return error;
                    }
                    Engine.Frame();
                    break;
                case "load":
                    SceneManager.LoadScene(w[1]);
                    Engine.Frame();
                    break;
                default:
                    return "unknown command: " + w[0];
            }
        }
        catch (IndexOutOfRangeException)
        {
            return "missing argument: " + line;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            // Parsing and conversion failures from int.Parse, Enum.Parse and Convert.ChangeType
            // end here; exceptions of other types are not caught and leave Run.
            return "bad argument: " + line;
        }
        catch (TargetInvocationException e)
        {
            // Invoke wraps an exception thrown inside the called method, so the inner one carries
            // the real message.
            return "error: " + e.InnerException.Message;
        }
        return Status();
    }

    /// <summary>
    /// What a UI button does when clicked: the named method on a component of the named object.
    /// </summary>
    static string Call(string objectName, string method, string arg)
    {
        // GameObject.Find sees only active objects, so a hidden panel is missed here; Scenes.Find,
        // which keeps every built object, then tells a hidden object from a name that was never
        // built.
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            return Scenes.Find(objectName) != null ? objectName + " isn't shown" : "unknown object: " + objectName;
        }
        // Private, static and instance methods are all searched, so handlers need not be public.
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // Components are tried in the order GetComponents returns them, and the first one with a
        // match is called; later components with the same method are not.
        foreach (Component c in go.GetComponents<Component>())
        {
            // Only the name and the parameter count are matched, so with overloads the first one
            // listed wins, and the argument is converted to whatever type that one takes.
            MethodInfo m = c.GetType().GetMethods(flags)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m != null)
            {
                // Conversion uses the invariant culture, so "0.5" reaches a float parameter as one
                // half whatever the machine's locale.
                object[] args = arg == null ? null
                    : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                // A static method is invoked with no target.
                m.Invoke(m.IsStatic ? null : c, args);
                return null;
            }
        }
        // The object exists, but no component has a method of that name with the needed parameter
        // count.
        return "unknown method: " + objectName + "." + method;
    }

    /// <summary>
    /// The goat's position and stats, the coins, and the texts now shown on screen.
    /// </summary>
    public static string Status()
    {
        List<string> s = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        // The goat lines appear only while an active object named PLAYER exists, so the menu scene
        // reports none.
        GameObject goat = GameObject.Find("PLAYER");
        if (goat != null)
        {
            Vector3 p = goat.transform.position;
            // One decimal in the invariant culture: the goat's start at (0, 0.5, 0) prints as
            // "goat (0.0, 0.5, 0.0)".
            s.Add(string.Format(CultureInfo.InvariantCulture, "goat ({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z));
            s.Add("health " + Control.Health + " energy " + Control.Energy + " satiety " + Control.Satiety);
        }
        // Only a time scale of exactly zero counts as paused.
        s.Add("coins " + Control.score + (Time.timeScale == 0 ? " | paused" : ""));
        // Every active Text with non-empty text is listed by object name; newlines become spaces
        // so the status stays on one line.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
        {
            s.Add(t.name + ": " + t.text.Replace("\n", " "));
        }
        // TextMesh texts, such as pooled popups, are listed too, but their newlines are kept.
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text)))
        {
            s.Add(t.name + ": " + t.text);
        }
        return string.Join(" | ", s);
    }

    /// <summary>
    /// A finger on the screen is both the mouse and a touch, held at the point while it is down.
    /// </summary>
    static void Hand(Vector3 point, bool down)
    {
        // Mouse and touch are set together, so scripts that read either one see the same finger.
        Input.mousePosition = point;
        Input.SetMouseButton(0, down);
        // While down there is exactly one touch, at the point; when up, the touch array is empty.
        Input.touches = down ? new[] { new Touch { position = point } } : new Touch[0];
    }

    static int Int(string s)
    {
        // Accepts an optional sign and digits only: "1.5" throws FormatException and values past
        // the int range throw OverflowException, both reported as bad arguments.
        return int.Parse(s, CultureInfo.InvariantCulture);
    }
}
