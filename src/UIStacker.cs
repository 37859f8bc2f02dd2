using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Window layering: windows of a higher priority stay above the ones opened after them, and the
/// full-screen windows (IOcclusionFullWin) hide the ones they cover.
/// </summary>
public static class UIStacker
{
    private static readonly Dictionary<WindowId, int> _dictPriority = new Dictionary<WindowId, int>();

    public static void InitWinPriority()
    {
        _dictPriority[WindowId.FULL_GUIDE] = 1;
        _dictPriority[WindowId.FLASH_TIP] = 2;
    }

    private static int FetchPriority(WindowId id)
    {
        int priority;
        _dictPriority.TryGetValue(id, out priority);
        return priority;
    }

    /// <summary>
    /// Brings the showing windows that outrank the new one back above it, lowest priority first.
    /// </summary>
    public static void KeepPriorityOnTop(WindowExtend opened)
    {
        int priority = FetchPriority(opened.windowId);
        for (int p = priority + 1; p <= 2; p++)
        {
            foreach (var window in FetchWindows())
            {
                if (FetchPriority(window.windowId) == p)
                {
                    window.BringToFront();
                }
            }
        }
    }

    /// <summary>
    /// The top-most full-screen window is shown and every one it covers is hidden. Called after
    /// such a window closes, and after it has captured the screen below it.
    /// </summary>
    public static void OcclusionFullWinUpdate(bool flag)
    {
        bool covered = false;
        var lst = FetchWindows();
        for (int i = lst.Count - 1; i >= 0; i--)
        {
            var occlusion = lst[i] as IOcclusionFullWin;
            if (occlusion == null)
            {
                continue;
            }
            occlusion.OnOcclusUpdate(!covered);
            covered = true;
        }
    }

    /// <summary>
    /// Nothing in the game reads the state.
    /// </summary>
    public static void UpdateUIState(UI_STATE state)
    {
    }

    /// <summary>
    /// True when the lobby window is the top window; a flash tip does not count as covering it.
    /// </summary>
    public static bool MainRootOnTop()
    {
        var lst = FetchWindows();
        for (int i = lst.Count - 1; i >= 0; i--)
        {
            if (lst[i].windowId == WindowId.FLASH_TIP)
            {
                continue;
            }
            return lst[i].windowId == WindowId.MAIN;
        }
        return false;
    }

    // Showing windows, bottom to top.
    private static List<WindowExtend> FetchWindows()
    {
        var lst = new List<WindowExtend>();
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            var window = GRoot.inst.GetChildAt(i) as WindowExtend;
            if (window != null && window.isShowing)
            {
                lst.Add(window);
            }
        }
        return lst;
    }
}
