using System;
using FairyGUI;

/// <summary>
/// Easing curves: the eased fraction (0..1) of time over duration. FairyGUI keeps its own
/// evaluator internal, so the game carries this copy, with the one curve it asks for.
/// </summary>
public static class FairyEaseManager
{
    public static float Evaluate(EaseType type, float time, float duration)
    {
        double t = duration <= 0 ? 1 : Math.Max(0, Math.Min(1, time / duration));
        switch (type)
        {
            case EaseType.QuadOut: return (float)(1 - Math.Pow(1 - t, 2));
            default: return (float)t;  // Linear
        }
    }
}
