// Stand-in for the ad network SDK (rewarded videos and interstitials) under the game's AdAgent and
// ADTrader. Every placement fills at once when loaded and a shown video counts as watched; the
// *ForTest switches make a placement stay empty or report a skipped video.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdNetwork
{
    public static class AdClient
    {
        static readonly HashSet<string> _ready = new HashSet<string>();
        static readonly HashSet<string> _noFill = new HashSet<string>();
        static readonly HashSet<string> _skipped = new HashSet<string>();

        /// <summary>Raised with the placement whenever it becomes ready or stops being ready.</summary>
        public static event Action<string> onReadyChanged;

        public static bool initialized { get; private set; }

        /// <summary>Every placement shown so far, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        public static void Init()
        {
            initialized = true;
            Debug.Log("[AdNetwork] init");
        }

        public static bool IsReady(string placement)
        {
            return _ready.Contains(placement);
        }

        /// <summary>Fills the placement at once, unless a test made it stay empty.</summary>
        public static void Load(string placement)
        {
            if (_noFill.Contains(placement) || !_ready.Add(placement))
            {
                return;
            }
            onReadyChanged?.Invoke(placement);
        }

        /// <summary>Plays a rewarded video; onClosed gets whether it was watched to the end.</summary>
        public static void ShowRewarded(string placement, Action<bool> onClosed)
        {
            if (!Consume(placement))
            {
                onClosed?.Invoke(false);
                return;
            }
            onClosed?.Invoke(!_skipped.Contains(placement));
        }

        /// <summary>Plays an interstitial; onClosed runs when it closes, or at once if none is ready.</summary>
        public static void ShowInterstitial(string placement, Action onClosed)
        {
            Consume(placement);
            onClosed?.Invoke();
        }

        static bool Consume(string placement)
        {
            if (!_ready.Remove(placement))
            {
                return false;
            }
            shown.Add(placement);
            Debug.Log("[AdNetwork] show " + placement);
            onReadyChanged?.Invoke(placement);
            return true;
        }

        /// <summary>Test switch: the placement drops its fill and loads nothing while set.</summary>
        public static void SetNoFillForTest(string placement, bool noFill)
        {
            if (!noFill)
            {
                _noFill.Remove(placement);
                return;
            }
            _noFill.Add(placement);
            if (_ready.Remove(placement))
            {
                onReadyChanged?.Invoke(placement);
            }
        }

        /// <summary>Test switch: videos of the placement report they were skipped while set.</summary>
        public static void SetSkippedForTest(string placement, bool skipped)
        {
            if (skipped) { _skipped.Add(placement); } else { _skipped.Remove(placement); }
        }
    }
}
