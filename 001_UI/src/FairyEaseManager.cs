using System;
using FairyGUI;

/// <summary>
/// Penner easing curves: the eased fraction (0..1; Back and Elastic overshoot) of time over
/// duration. FairyGUI keeps its own evaluator internal, so the game carries this copy.
/// </summary>
public static class FairyEaseManager
{
    private const float BACK = 1.70158f;

    public static float Evaluate(EaseType type, float time, float duration)
    {
        double t = duration <= 0 ? 1 : Math.Max(0, Math.Min(1, time / duration));
        return (float)Ease(type, t);
    }

    private static double Ease(EaseType type, double t)
    {
        switch (type)
        {
            case EaseType.SineIn: return 1 - Math.Cos(t * Math.PI / 2);
            case EaseType.SineOut: return Math.Sin(t * Math.PI / 2);
            case EaseType.SineInOut: return (1 - Math.Cos(t * Math.PI)) / 2;
            case EaseType.QuadIn: return Math.Pow(t, 2);
            case EaseType.QuadOut: return 1 - Math.Pow(1 - t, 2);
            case EaseType.QuadInOut: return PowInOut(t, 2);
            case EaseType.CubicIn: return Math.Pow(t, 3);
            case EaseType.CubicOut: return 1 - Math.Pow(1 - t, 3);
            case EaseType.CubicInOut: return PowInOut(t, 3);
            case EaseType.QuartIn: return Math.Pow(t, 4);
            case EaseType.QuartOut: return 1 - Math.Pow(1 - t, 4);
            case EaseType.QuartInOut: return PowInOut(t, 4);
            case EaseType.QuintIn: return Math.Pow(t, 5);
            case EaseType.QuintOut: return 1 - Math.Pow(1 - t, 5);
            case EaseType.QuintInOut: return PowInOut(t, 5);
            case EaseType.ExpoIn: return t == 0 ? 0 : Math.Pow(2, 10 * (t - 1));
            case EaseType.ExpoOut: return t == 1 ? 1 : 1 - Math.Pow(2, -10 * t);
            case EaseType.ExpoInOut:
                if (t == 0 || t == 1) { return t; }
                return t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : 1 - Math.Pow(2, 10 - 20 * t) / 2;
            case EaseType.CircIn: return 1 - Math.Sqrt(1 - t * t);
            case EaseType.CircOut: return Math.Sqrt(1 - (1 - t) * (1 - t));
            case EaseType.CircInOut:
                return t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (1 + Math.Sqrt(1 - Math.Pow(2 - 2 * t, 2))) / 2;
            case EaseType.ElasticIn: return 1 - ElasticOut(1 - t);
            case EaseType.ElasticOut: return ElasticOut(t);
            case EaseType.ElasticInOut:
                return t < 0.5 ? (1 - ElasticOut(1 - 2 * t)) / 2 : (1 + ElasticOut(2 * t - 1)) / 2;
            case EaseType.BackIn: return t * t * ((BACK + 1) * t - BACK);
            case EaseType.BackOut: return 1 - Ease(EaseType.BackIn, 1 - t);
            case EaseType.BackInOut:
                return t < 0.5 ? Ease(EaseType.BackIn, 2 * t) / 2 : (1 + Ease(EaseType.BackOut, 2 * t - 1)) / 2;
            case EaseType.BounceIn: return 1 - BounceOut(1 - t);
            case EaseType.BounceOut: return BounceOut(t);
            case EaseType.BounceInOut:
                return t < 0.5 ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;
            default: return t;  // Linear, and Custom, which has no curve here
        }
    }

    // First half rises as (2t)^p / 2, the second half mirrors it.
    private static double PowInOut(double t, int p)
    {
        return t < 0.5 ? Math.Pow(2 * t, p) / 2 : 1 - Math.Pow(2 - 2 * t, p) / 2;
    }

    // Period 0.3 with amplitude 1.
    private static double ElasticOut(double t)
    {
        if (t == 0 || t == 1) { return t; }
        return Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1;
    }

    private static double BounceOut(double t)
    {
        const double n = 7.5625, d = 2.75;
        if (t < 1 / d) { return n * t * t; }
        if (t < 2 / d) { t -= 1.5 / d; return n * t * t + 0.75; }
        if (t < 2.5 / d) { t -= 2.25 / d; return n * t * t + 0.9375; }
        t -= 2.625 / d;
        return n * t * t + 0.984375;
    }
}
