// Stand-in for DOTween's Ease and LoopType enums, with our own easing formulas (the usual Penner curves).
using System;

namespace DG.Tweening
{
    /// <summary>The tuning panels cast 0..29 to Ease, so the members keep this order.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        /// <summary>
        /// The list stops at InBounce in this stub; DOTween's Ease goes on with OutBounce,
        /// InOutBounce and the Flash eases, so casts past 29 name no member here.
        /// </summary>
        InBounce,
    }

    public enum LoopType
    {
        Restart,
        /// <summary>
        /// DOTween also has LoopType.Incremental, which this stub lacks.
        /// </summary>
        Yoyo,
    }

    internal static class Easing
    {
        const double BACK = 1.70158;

        /// <summary>The eased share of the change at time share t in [0, 1]; Unset eases as OutQuad.</summary>
        internal static float Evaluate(Ease ease, float time)
        {
            double t = time;
            switch (ease)
            {
                case Ease.Linear: return time;
                case Ease.InSine: return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.InQuad: return (float)(t * t);
                case Ease.InOutQuad: return (float)(t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2);
                case Ease.InCubic: return (float)(t * t * t);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - t, 3));
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return (float)Math.Pow(t, 4);
                case Ease.OutQuart: return (float)(1 - Math.Pow(1 - t, 4));
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return (float)Math.Pow(t, 5);
                case Ease.OutQuint: return (float)(1 - Math.Pow(1 - t, 5));
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
                case Ease.InOutExpo:
                    if (t <= 0 || t >= 1) return time;
                    return (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return (float)(t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2);
                case Ease.InElastic: return 1 - OutElastic(1 - t);
                case Ease.OutElastic: return OutElastic(t);
                case Ease.InOutElastic: return t < 0.5 ? (1 - OutElastic(1 - 2 * t)) / 2 : (1 + OutElastic(2 * t - 1)) / 2;
                case Ease.InBack: return (float)(t * t * ((BACK + 1) * t - BACK));
                case Ease.OutBack: return 1 - Evaluate(Ease.InBack, 1 - time);
                // Unlike DOTween, whose InOutBack multiplies the overshoot by 1.525, both halves
                // here use InBack's plain 1.70158, so the dip and overshoot are smaller.
                case Ease.InOutBack: return t < 0.5 ? Evaluate(Ease.InBack, 2 * time) / 2 : (1 + Evaluate(Ease.OutBack, 2 * time - 1)) / 2;
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                default: return (float)(t * (2 - t));
            }
        }

        static float InOut(double t, int p)
        {
            return (float)(t < 0.5 ? Math.Pow(2, p - 1) * Math.Pow(t, p) : 1 - Math.Pow(-2 * t + 2, p) / 2);
        }

        static float OutElastic(double t)
        {
            if (t <= 0 || t >= 1) return (float)t;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
        }

        static float OutBounce(double t)
        {
            const double n = 7.5625, d = 2.75;
            if (t < 1 / d) return (float)(n * t * t);
            if (t < 2 / d) return (float)(n * (t -= 1.5 / d) * t + 0.75);
            if (t < 2.5 / d) return (float)(n * (t -= 2.25 / d) * t + 0.9375);
            return (float)(n * (t -= 2.625 / d) * t + 0.984375);
        }
    }
}
