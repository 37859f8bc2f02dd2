// Stand-in for the ad network SDK (rewarded videos and interstitials) under the game's AdAgent and
// ADTrader. Every placement is loaded from the start and fills again at once when loaded after a
// show; a shown video counts as watched. The *ForTest switches make a placement stay empty or
// report a skipped video.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdNetwork
{
    public static class AdClient
    {
        /// <summary>Placements shown, or emptied by a test, and not loaded again since.</summary>
        static readonly HashSet<string> _empty = new HashSet<string>();
        static readonly HashSet<string> _noFill = new HashSet<string>();
        static readonly HashSet<string> _skipped = new HashSet<string>();

        /// <summary>Raised with the placement whenever it becomes ready or stops being ready.</summary>
        public static event Action<string> onReadyChanged;

        /// <summary>Every placement shown so far, in order.</summary>
        public static readonly List<string> shown = new List<string>();

        public static void Init()
        {
            Debug.Log("[AdNetwork] init");
        }

        public static bool IsReady(string placement)
        {
            return !_empty.Contains(placement);
        }

        /// <summary>Fills an empty placement at once, unless a test made it stay empty.</summary>
        public static void Load(string placement)
        {
            if (_noFill.Contains(placement) || !_empty.Remove(placement))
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
            if (!_empty.Add(placement))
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
            if (_empty.Add(placement))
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
