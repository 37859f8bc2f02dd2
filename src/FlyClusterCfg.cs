/*
 * Static tuning values for the tap mini-game, with helpers that pick a random direction, ease,
 * flight duration and start position for each wingman. The fields are public and static, so they
 * can be changed at runtime, and AdFlyClusterWindow reads them each time it launches a wingman or
 * starts a round.
 */
using System.Collections.Generic;
using DG.Tweening;
using UI.Lobby;
using UnityEngine;

public class FlyClusterCfg
{
    /// <summary>
    /// Length of a timed round in seconds.
    /// </summary>
    public static int secTotalActive = 30;
    public static float durAllAtk = 32f;
    /// <summary>
    /// The number of wingmen launched per round, and also the completion count that ends a round in
    /// count mode.
    /// </summary>
    public static int totalCnt = 200;

    public static float randomOffset = 50;

    /// <summary>
    /// A value above 1 is a margin in pixels, and a value up to 1 is a fraction of the edge length.
    /// On an edge 1080 wide, 0.1 gives x between 108 and 972, while 50 gives x between 50 and 1030.
    /// </summary>
    public static float borderOffset = 0.1f;
    public static Ease easeTotal = Ease.InSine;
    public static List<FLY_DIRECTION> lstDirection = new List<FLY_DIRECTION> {FLY_DIRECTION.DOWN};
    public static List<Ease> lstRandomEase = new List<Ease> {Ease.Linear};
    public static float durMin = 1.25f;
    public static float durMax = 2.5f;

    /// <summary>
    /// False ends the round on the secTotalActive timer, and true ends it once totalCnt wingmen
    /// have finished.
    /// </summary>
    public static bool isCnt4End = false;

    public static FLY_DIRECTION RandomDir()
    {
        // An empty list, with every direction deselected, falls back to the default DOWN.
        if (lstDirection.Count < 2)
        {
            return lstDirection.Count == 0 ? FLY_DIRECTION.DOWN : lstDirection[0];
        }

        // The integer overload of Random.Range excludes its upper bound, so every index in the
        // list can be picked.
        return lstDirection[Random.Range(0, lstDirection.Count)];
    }

    public static Ease RandomEase()
    {
        // An empty list, with every ease deselected, falls back to the default Linear.
        if (lstRandomEase.Count < 2)
        {
            return lstRandomEase.Count == 0 ? Ease.Linear : lstRandomEase[0];
        }

        return lstRandomEase[Random.Range(0, lstRandomEase.Count)];
    }

    public static float RandomDur()
    {
        // The float overload of Random.Range includes both bounds, so the duration falls between
        // durMin and durMax inclusive.
        return Random.Range(durMin, durMax);
    }

    /// <summary>
    /// Any direction other than LEFT, RIGHT and DOWN returns the zero vector.
    /// </summary>
    public static Vector2 RandomPos(Vector2 size, FLY_DIRECTION dir)
    {
        Vector2 pos = Vector2.zero;

        switch (dir)
        {
            case FLY_DIRECTION.LEFT:
            case FLY_DIRECTION.RIGHT:
                // Left-flying items start at the right edge, right-flying ones at the left; both
                // along the edge at a random y.
                pos.x = dir == FLY_DIRECTION.LEFT ? size.x : 0;
                if (borderOffset > 1)
                {
                    pos.y = Random.Range(borderOffset, size.y - borderOffset);
                }
                else
                {
                    pos.y = Random.Range(borderOffset * size.y, size.y * (1 - borderOffset));
                }

                break;

            case FLY_DIRECTION.DOWN:
                // FairyGUI y grows downward, so downward flights start on the top edge at a random
                // x.
                pos.y = 0;
                if (borderOffset > 1)
                {
                    pos.x = Random.Range(borderOffset, size.x - borderOffset);
                }
                else
                {
                    pos.x = Random.Range(borderOffset * size.x, size.x * (1 - borderOffset));
                }

                break;
        }

        return pos;
    }
}
