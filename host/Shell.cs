using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using FairyGUI;
using UnityEngine;

/// <summary>
/// The touch screen and the display: screen, tap, type, swipe, touch and wait. A path is a chain
/// of child names (or list item indexes) from a window's content, the top-most window first; it
/// may start with a WindowId to pick the window.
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
                    Find(parts[1]).SimulateClick();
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
                        touches.Add(new Vector2(Num(parts[i]), Num(parts[i + 1])));
                    }
                    Input.SetTouches(touches.ToArray());
                    Engine.Frame();
                    Input.SetTouches();
                    return;
                default:
                    _out.WriteLine("unknown command: " + parts[0]);
                    return;
            }
            Engine.Frame();
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is InvalidCastException || e is FormatException)
        {
            _out.WriteLine("error: " + e.Message);
        }
    }

    private static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The open windows bottom to top, then the visible tree of the top-most full-screen window
    /// and of every window above it.
    /// </summary>
    public void Screen()
    {
        var windows = Windows();
        var names = new List<string>();
        int from = 0;
        for (int i = 0; i < windows.Count; i++)
        {
            var w = windows[i] as WindowExtend;
            names.Add(w != null ? w.windowId.ToString() : windows[i].GetType().Name);
            if (w != null && w.fitType == FitScreen.FullScreen && w.visible)
            {
                from = i;
            }
        }
        _out.WriteLine("windows: " + string.Join(", ", names));
        for (int i = from; i < windows.Count; i++)
        {
            if (!windows[i].visible)
            {
                continue;
            }
            _out.WriteLine("[" + names[i] + "]");
            var sb = new StringBuilder();
            Dump(windows[i].contentPane, 1, sb);
            _out.Write(sb.ToString());
        }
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
            if (child.visible)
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
        for (int i = windows.Count - 1; i >= 0; i--)
        {
            var w = windows[i] as WindowExtend;
            int start = 0;
            if (w != null && names.Length > 1 && names[0] == w.windowId.ToString())
            {
                start = 1;
            }
            else if (names[0] == (w != null ? w.windowId.ToString() : ""))
            {
                continue;
            }
            else if (Array.Exists(windows.ToArray(), x => x is WindowExtend && names[0] == ((WindowExtend)x).windowId.ToString()))
            {
                continue;
            }
            var found = Walk(windows[i].contentPane, names, start);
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
