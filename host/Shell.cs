using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FairyGUI;
using UnityEngine;

/// <summary>
/// The touch screen and the display: screen, tap, type, swipe, touch and wait; open plays the
/// callers outside this code that open windows by id. A path is a chain of child names (or list
/// item indexes) from a window's content, the top-most window first; it may start with a WindowId
/// to pick the window.
/// </summary>
public class Shell
{
    private readonly TextWriter _out;

    public Shell(TextWriter output)
    {
        _out = output;
    }

    public void Run(string line)
    {
        var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return;
        }
        try
        {
            switch (parts[0])
            {
                case "screen":
                    Screen();
                    return;
                case "wait":
                    Engine.Run(Num(parts[1]));
                    return;
                case "tap":
                    if (!Find(parts[1]).SimulateClick())
                    {
                        _out.WriteLine("error: " + parts[1] + " is hidden or does not take touches");
                    }
                    break;
                case "type":
                    ((GTextInput)Find(parts[1])).Type(line.Trim().Substring(parts[0].Length + parts[1].Length + 2));
                    break;
                case "swipe":
                    SwipeGesture.Simulate(Find(parts[1]), Num(parts[2]), Num(parts[3]));
                    break;
                case "touch":
                    var touches = new List<Vector2>();
                    for (int i = 1; i + 1 < parts.Length; i += 2)
                    {
                        // The user gives UI coordinates (origin top left); Unity's screen counts y from the bottom.
                        touches.Add(new Vector2(Num(parts[i]), UnityEngine.Screen.height - Num(parts[i + 1])));
                    }
                    Input.SetTouches(touches.ToArray());
                    Engine.Frame();
                    Input.SetTouches();
                    return;
                case "open":
                    WindowId id;
                    if (!Enum.TryParse(parts[1], out id) || !Enum.IsDefined(typeof(WindowId), id))
                    {
                        _out.WriteLine("error: unknown window id " + parts[1]);
                        return;
                    }
                    WindowManager.Open(id, Array.ConvertAll(parts[2..], Arg));
                    break;
                default:
                    _out.WriteLine("unknown command: " + parts[0]);
                    return;
            }
            Engine.Frame();
        }
        catch (Exception e)
        {
            // As in the player, a failing handler is logged and the game goes on.
            _out.WriteLine("error: " + e.Message);
            Debug.LogException(e);
        }
    }

    private static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A window constructor's argument: an int, a bool or a string, whichever it parses as.
    /// </summary>
    private static object Arg(string s)
    {
        int i;
        bool b;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            return i;
        }
        return bool.TryParse(s, out b) ? b : (object)s;
    }

    /// <summary>
    /// The open windows bottom to top, then the visible tree of each visible one.
    /// </summary>
    public void Screen()
    {
        var windows = Windows();
        var names = windows.ConvertAll(w => w is WindowExtend ? ((WindowExtend)w).windowId.ToString() : w.GetType().Name);
        _out.WriteLine("windows: " + string.Join(", ", names));
        var sb = new StringBuilder();
        for (int i = 0; i < windows.Count; i++)
        {
            if (windows[i].visible)
            {
                sb.Append('[').Append(names[i]).Append("]\n");
                Dump(windows[i].contentPane, 1, sb);
                // Windows may hold more than their content, e.g. the guide's pop-ups.
                for (int c = 0; c < windows[i].numChildren; c++)
                {
                    var child = windows[i].GetChildAt(c);
                    if (child != windows[i].contentPane && child.visible)
                    {
                        Dump(child, 1, sb);
                    }
                }
            }
        }
        _out.Write(sb.ToString());
    }

    private static void Dump(GObject obj, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(obj.name).Append(" (").Append(obj.GetType().Name).Append(')');
        if (!(obj is GComponent) || obj is GButton || obj is GLabel)
        {
            if (!string.IsNullOrEmpty(obj.text))
            {
                sb.Append(" \"").Append(obj.text.Replace("\n", "\\n")).Append('"');
            }
        }
        var com = obj as GComponent;
        if (com != null)
        {
            foreach (var c in com.controllers)
            {
                sb.Append(' ').Append(c.name).Append('=').Append(c.selectedIndex);
            }
        }
        if (obj is GButton && !((GButton)obj).enabled)
        {
            sb.Append(" disabled");
        }
        sb.Append('\n');
        if (com == null)
        {
            return;
        }
        for (int i = 0; i < com.numChildren; i++)
        {
            var child = com.GetChildAt(i);
            // Plain art (graphs, images, loaders) without a text is left out.
            if (child.visible && (child is GComponent || child is GTextField || !string.IsNullOrEmpty(child.text)))
            {
                Dump(child, depth + 1, sb);
            }
        }
    }

    private static List<Window> Windows()
    {
        var lst = new List<Window>();
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            var w = GRoot.inst.GetChildAt(i) as Window;
            if (w != null && w.isShowing)
            {
                lst.Add(w);
            }
        }
        return lst;
    }

    /// <summary>
    /// Resolves a path in the top-most window that holds it.
    /// </summary>
    public GObject Find(string path)
    {
        var names = path.Split('.');
        var windows = Windows();
        var named = windows.FindLast(w => w is WindowExtend && ((WindowExtend)w).windowId.ToString() == names[0]);
        for (int i = windows.Count - 1; i >= 0; i--)
        {
            if (named != null && windows[i] != named)
            {
                continue;
            }
            int start = named != null ? 1 : 0;
            var found = Walk(windows[i].contentPane, names, start) ?? Walk(windows[i], names, start);
            if (found != null)
            {
                return found;
            }
        }
        throw new ArgumentException("nothing at " + path);
    }

    private static GObject Walk(GObject obj, string[] names, int index)
    {
        for (int i = index; i < names.Length; i++)
        {
            var com = obj as GComponent;
            if (com == null)
            {
                return null;
            }
            int childIndex;
            if (int.TryParse(names[i], out childIndex))
            {
                obj = childIndex >= 0 && childIndex < com.numChildren ? com.GetChildAt(childIndex) : null;
            }
            else
            {
                obj = com.GetChild(names[i]);
            }
            if (obj == null)
            {
                return null;
            }
        }
        return obj;
    }
}
