using UnityEngine;

public static class ScreenAdaptUtil
{
    /// <summary>
    /// True on a cut-out ("notch") screen: the safe area stops below the top edge. Unity's screen
    /// rects count y from the bottom.
    /// </summary>
    public static bool IsAS
    {
        get { return Screen.safeArea.yMax < Screen.height; }
    }
}
