using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Opens and closes windows by WindowId. A window stays registered while open or hidden, so a
/// second Open re-shows it; the multi-instance ids open a new window every time.
/// </summary>
public static class WindowManager
{
    private static readonly List<WindowExtend> _lstWindow = new List<WindowExtend>();
    private static readonly HashSet<WindowId> MULTI_INSTANCE = new HashSet<WindowId> {
        WindowId.FULL_GUIDE, WindowId.FLASH_TIP, WindowId.ASK, WindowId.CONFIRM,
    };
    private static bool _modalHooked;

    /// <summary>
    /// The arguments go to the window's constructor.
    /// </summary>
    public static void Open(WindowId id, params object[] args)
    {
        if (!MULTI_INSTANCE.Contains(id))
        {
            var opened = _lstWindow.Find(w => w.windowId == id && !w.isClosing);
            if (opened != null)
            {
                opened.ReShow(args);
                return;
            }
        }
        var info = WinTool.FetchInfo(id);
        if (info.type == null)
        {
            Debug.LogError("@WindowManager no window registered for " + id);
            return;
        }
        Show(id, (WindowExtend)Activator.CreateInstance(info.type, args));
    }

    /// <summary>
    /// Shows a window built by the caller, e.g. one whose listeners were added first.
    /// </summary>
    public static void Show(WindowId id, WindowExtend window)
    {
        if (!_modalHooked)
        {
            _modalHooked = true;
            GRoot.inst.modalLayer.onClick.Add(OnModalClick);
        }
        window.windowId = id;
        _lstWindow.Add(window);
        window.Show();
        UIStacker.KeepPriorityOnTop(window);
    }

    /// <summary>
    /// onlyHide keeps the instance, hidden, for a later Open; otherwise the window closes.
    /// </summary>
    public static void Close(WindowId id, bool onlyHide)
    {
        foreach (var window in _lstWindow.ToArray())
        {
            if (window.windowId != id)
            {
                continue;
            }
            if (onlyHide)
            {
                window.HideImmediately();
            }
            else
            {
                window.Close();
            }
        }
    }

    public static bool IsOpened(WindowId id)
    {
        return Find(id) != null;
    }

    public static void CloseAllWindowWithout(WindowId keep)
    {
        foreach (var window in _lstWindow.ToArray())
        {
            if (window.windowId != keep)
            {
                window.Close();
            }
        }
    }

    public static WindowExtend GetWindow(int uuid)
    {
        return _lstWindow.Find(w => w.uuid == uuid);
    }

    /// <summary>
    /// A copy, so the caller may close windows while it walks the list.
    /// </summary>
    public static List<T> GetWindows<T>(WindowId id) where T : WindowExtend
    {
        var lst = new List<T>();
        foreach (var window in _lstWindow)
        {
            if (window.windowId == id && window is T)
            {
                lst.Add((T)window);
            }
        }
        return lst;
    }

    internal static void OnClosed(WindowExtend window)
    {
        _lstWindow.Remove(window);
    }

    private static WindowExtend Find(WindowId id)
    {
        return _lstWindow.Find(w => w.windowId == id);
    }

    private static void OnModalClick(EventContext context)
    {
        // The modal layer lies under the top-most modal window, so that window owns the click.
        for (int i = GRoot.inst.numChildren - 1; i >= 0; i--)
        {
            var window = GRoot.inst.GetChildAt(i) as WindowExtend;
            if (window != null && window.modal && window.isShowing)
            {
                if (window.closeWhenClickModal)
                {
                    window.Close();
                }
                return;
            }
        }
    }
}
