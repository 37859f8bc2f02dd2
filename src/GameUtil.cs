using UnityEngine;

/// <summary>
/// Game-flow helpers: start-up screen settings, lobby button rules, the ad offer cooldowns and the
/// offline reward.
/// </summary>
public static class GameUtil
{
    /// <summary>
    /// Fits the 750x1334 design to the screen and measures the strip a notch covers.
    /// </summary>
    public static void InitResolution()
    {
        GlobalDef.fitUISizeRatio = Mathf.Min(1f, Screen.height * 750f / (Screen.width * 1334f));
        GlobalDef.ScreenCutoutSize = (int)(Screen.height - Screen.safeArea.yMax);
    }

    /// <summary>
    /// The subscription check stays in force: a subscriber is never offered the VIP page. The
    /// offer has no window in this build, so only its time is kept.
    /// </summary>
    public static void TryAutoPopVip(SUB_OP_TYPE op)
    {
        if (StoreModel.inst.subscribed)
        {
            return;
        }
        GlobalDef.LastAutoPopVipSec = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// The first home page of a launch counts as the day's login.
    /// </summary>
    public static void OnShowHomePage(bool isFirstTime)
    {
        if (isFirstTime)
        {
            DailyResetModel.inst.Login();
        }
    }

    /// <summary>
    /// The lobby plays its own music again, e.g. after a challenge changed it.
    /// </summary>
    public static void PlayNormal()
    {
        SoundCache.RevertUIBg();
    }

    public static bool CanShowMultiDurAd()
    {
        return GameModel.instHack.ipoRounds > 0 || GameModel.instHack.FetchAllDevourer().Count >= GlobalDef.AD_MULTI_OPEN_SCENE;
    }

    /// <summary>
    /// The quiz shows once a second business is open; its answers are hinted in the first
    /// business's chatter.
    /// </summary>
    public static bool CanShowQuiz()
    {
        return GameModel.instHack.ipoRounds > 0 || GameModel.instHack.FetchAllDevourer().Count >= 2;
    }

    /// <summary>
    /// Offers the offline reward once per launch when the player was away at least
    /// GlobalDef.OFFLINE_MIN_SEC.
    /// </summary>
    public static void TryOpenOfflineRwd()
    {
        uint sec = GrowthManager.inst.TakeOfflineSec();
        if (sec >= GlobalDef.OFFLINE_MIN_SEC)
        {
            WindowManager.Open(WindowId.OFFLINE_RWD, sec);
        }
    }

    public static void OnAdUpOnce()
    {
        GlobalDef.secNextAd4LvUp = Time.realtimeSinceStartup + GlobalDef.AD_LV_UP_IVT;
    }

    public static void OnAdEmployOnce()
    {
        GlobalDef.secNextAd4Employ = Time.realtimeSinceStartup + GlobalDef.AD_EMPLOY_IVT;
    }

    /// <summary>
    /// While a drone flies (6 s) the level-up and employ offers wait, so two offers never meet.
    /// </summary>
    public static void OnAdFlyOut()
    {
        float flyEnd = Time.realtimeSinceStartup + 6f;
        GlobalDef.secNextAd4LvUp = Mathf.Max(GlobalDef.secNextAd4LvUp, flyEnd);
        GlobalDef.secNextAd4Employ = Mathf.Max(GlobalDef.secNextAd4Employ, flyEnd);
    }
}
