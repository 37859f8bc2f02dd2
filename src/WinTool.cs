/*
 * Keeps a table from each WindowId to the window class, the FairyGUI package and the component
 * resource that build it, and offers shortcuts that open the flash tip, confirm and ask pop-ups
 * through WindowManager. RegisterWindows has to run before FetchInfo is asked about an id, because
 * an id missing from the table comes back as an empty WinInfo.
 */
using System;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// The WindowId to window map, and the helpers that open the common pop-ups.
/// </summary>
public static class WinTool
{
    /// <summary>
    /// Everything needed to build one window: type is the window class, pkg the package name and
    /// res the component inside it. Being a struct, a fetched WinInfo is a copy, so changing it
    /// leaves the table as it was.
    /// </summary>
    public struct WinInfo
    {
        public Type type;
        public string pkg;
        public string res;
    }

    private static readonly Dictionary<WindowId, WinInfo> _dictWindow = new Dictionary<WindowId, WinInfo>();

    /// <summary>
    /// Each Register overwrites any earlier entry for the same id, so calling this twice gives the
    /// same table. Resource names do not always follow the id or the class, for example
    /// INSTALL_MOVIE uses InstallSlider and EXPEND_MAP uses CityMapFrame, so look them up here
    /// rather than deriving them.
    /// </summary>
    public static void RegisterWindows()
    {
        Register(WindowId.SETTING, typeof(SettingWindow), UIPackageName.Lobby, "SettingFrame");
        // PRELOAD comes from the Preload package, which UITool must have loaded and bound before
        // this window is built.
        Register(WindowId.PRELOAD, typeof(PreloadWindow), UIPackageName.Preload, "PreloadFrame");
        Register(WindowId.ASK, typeof(AskWindow), UIPackageName.Common, "AskFrame");
        Register(WindowId.CONFIRM, typeof(ConfirmWindow), UIPackageName.Common, "ConfirmFrame");
        Register(WindowId.COIN_FLY, typeof(CoinFlyWindow), UIPackageName.Common, "CoinFlyFrame");
        Register(WindowId.FLASH_TIP, typeof(FlashTipWindow), UIPackageName.Common, "FlashTipFrame");
        Register(WindowId.AD_BREAK, typeof(AdBreakWindow), UIPackageName.Common, "AdBreakFrame");
        Register(WindowId.MAIN, typeof(MainWindow), UIPackageName.Lobby, "MainFrame");
        Register(WindowId.RATE_US, typeof(RateUsWindow), UIPackageName.Lobby, "RateUsFrame");
        Register(WindowId.TRAINING, typeof(TrainingWindow), UIPackageName.Lobby, "TrainingFrame");
        Register(WindowId.ACHIEVE, typeof(AchieveWindow), UIPackageName.Lobby, "AchieveFrame");
        Register(WindowId.ACHIEVE_BRIEF, typeof(AchieveBriefWindow), UIPackageName.Lobby, "AchieveStageFrame");
        Register(WindowId.INSTALL_MOVIE, typeof(InstallStoryWindow), UIPackageName.Lobby, "InstallSlider");
        Register(WindowId.AD_PROFIT_ASK, typeof(AdProfitAskWIndow), UIPackageName.Lobby, "AdProfitAskFrame");
        Register(WindowId.AD_MULTI_RWD_ASK, typeof(AdMultiRwdAskWindow), UIPackageName.Lobby, "AdMultiRwdAskFrame");
        Register(WindowId.FULL_GUIDE, typeof(FullGuideWindow), UIPackageName.Lobby, "FullGuideFrame");
        Register(WindowId.OFFLINE_RWD, typeof(OfflineRwdWindow), UIPackageName.Lobby, "OfflineRewardFrame");
        Register(WindowId.IPO, typeof(IpoWindow), UIPackageName.Lobby, "IPOFrame");
        Register(WindowId.IPO_ASK, typeof(IpoAskWindow), UIPackageName.Lobby, "IPOAskFrame");
        Register(WindowId.AD_LV_UP, typeof(Ad4LvUpWindow), UIPackageName.Lobby, "Ad4LvUpFrame");
        Register(WindowId.IPO_RUN, typeof(IPORunEftWindow), UIPackageName.Lobby, "IPOReputationRunEft");
        Register(WindowId.QUIZ_GOING, typeof(QuizGoingWindow), UIPackageName.Lobby, "QuizGoingFrame");
        Register(WindowId.QUIZ_CD, typeof(QuizCoolDownWindow), UIPackageName.Lobby, "QuizCoolDownFrame");
        Register(WindowId.QUIZ_RWD, typeof(QuizRwdWindow), UIPackageName.Lobby, "QuizRwdFrame");
        Register(WindowId.AD_FLY_CLUSTER, typeof(AdFlyClusterWindow), UIPackageName.Lobby, "AdFlyClusterFrame");
        Register(WindowId.AD_FLY_CLUSTER_CFG, typeof(FlyClusterCfgWindow), UIPackageName.Lobby, "FlyClusterCfgFrame");
        Register(WindowId.AD_FLY_CLUSTER_ASK, typeof(AdFlyClusterAskWindow), UIPackageName.Lobby, "AdFlyClusterAskFrame");
        Register(WindowId.AD_FLY_CLUSTER_RWD, typeof(AdFlyClusterRwdWindow), UIPackageName.Lobby, "AdFlyClusterRwdFrame");
        Register(WindowId.AUTO_UPDATE, typeof(AutoUpdateWindow), UIPackageName.Lobby, "AutoUpdateFrame");
        Register(WindowId.FEED_CHALLENGE, typeof(FeedChallengeWindow), UIPackageName.Lobby, "FeedChallengeFrame");
        Register(WindowId.FEED_CHALLENGE_RWD, typeof(FeedChallengeRwdWindow), UIPackageName.Lobby, "FeedChallengeRwdFrame");
        Register(WindowId.EXPEND_MAP, typeof(ExpendMapWindow), UIPackageName.Lobby, "CityMapFrame");
        Register(WindowId.EXPEND_CITY, typeof(CityExpendWindow), UIPackageName.Lobby, "ExpendFrame");
        Register(WindowId.FIRM_OP, typeof(FirmOpWindow), UIPackageName.Lobby, "FirmOpFrame");
        Register(WindowId.CITY_UNLOCK_TIP, typeof(CityUnlockTipWindow), UIPackageName.Lobby, "CityUnlockTipsFrame");
        Register(WindowId.EXTRACT_FIRM, typeof(ExtractFirmWindow), UIPackageName.Lobby, "ExtractFirmFrame");
        // FISHING and PIRATE_FISHING are separate windows: SeaFrame holds the shrimp-fishing
        // content and PirateSeaFrame the pirate one.
        Register(WindowId.FISHING, typeof(FishingWindow), UIPackageName.Lobby, "SeaFrame");
        Register(WindowId.PIRATE_FISHING, typeof(PirateFishingWindow), UIPackageName.Lobby, "PirateSeaFrame");
        Register(WindowId.PIRATE_CFG, typeof(BombFishCfgWindow), UIPackageName.Lobby, "BombFishCfgFrame");
        Register(WindowId.DRAGGER_CHALLENGE, typeof(DraggerChallengeWindow), UIPackageName.Lobby, "DraggerChallengeFrame");
        Register(WindowId.AD_EMPLOY, typeof(Ad4SupervisorUnlockWindow), UIPackageName.Lobby, "Ad4UnlockSupervisorFrame");
        Register(WindowId.AD_PROMOT, typeof(Ad4SupervisorUpWindow), UIPackageName.Lobby, "Ad4SupervisorUpFrame");
        Register(WindowId.SUPERVISOR_UNLOCKED, typeof(SupervisorUnlockTipWindow), UIPackageName.Lobby, "SupervisorUnlockTipFrame");
    }

    private static void Register(WindowId id, Type type, string pkg, string res)
    {
        _dictWindow[id] = new WinInfo { type = type, pkg = pkg, res = res };
    }

    /// <summary>
    /// An unregistered id is not an error here: TryGetValue leaves info at its default, so type,
    /// pkg and res all come back null, and a caller that can meet such an id has to test for that.
    /// </summary>
    public static WinInfo FetchInfo(WindowId id)
    {
        WinInfo info;
        _dictWindow.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// UIStacker gives FLASH_TIP the highest priority, 2, and MainRootOnTop skips it when deciding
    /// whether the lobby is on top.
    /// </summary>
    public static void FlashTip(string text)
    {
        WindowManager.Open(WindowId.FLASH_TIP, text);
    }

    public static void ShowConfirm(string ubbContent, string confirmBtnTitle)
    {
        WindowManager.Open(WindowId.CONFIRM, ubbContent, confirmBtnTitle);
    }

    /// <summary>
    /// The confirm handler is added before the window shows.
    /// </summary>
    public static void ShowAsk(string ubbContent, EventCallback0 onConfirm)
    {
        // Unlike FlashTip and ShowConfirm, the AskWindow is built here and the instance is handed
        // to WindowManager.Show under WindowId.ASK, instead of going through Open.
        var window = new AskWindow(ubbContent, "", "");
        // Each call builds a new window, so the handler added here belongs only to this window.
        window.onConfirm.Add(onConfirm);
        WindowManager.Show(WindowId.ASK, window);
    }
}
