using System;
using AdNetwork;

/// <summary>
/// Ads by scene name. "scn_video_*" scenes are rewarded videos; any other name is an
/// interstitial. A scene's readiness change is sent as AD_VIDEO_STATE_CHANGE with the scene.
/// </summary>
public class ADTrader
{
    private static readonly ADTrader _inst = new ADTrader();

    public static ADTrader inst
    {
        get { return _inst; }
    }

    /// <summary>
    /// The rewarded scenes the game plays, preloaded by AdAgent.AppStart.
    /// </summary>
    public static readonly string[] VIDEO_SCENES =
    {
        "scn_video_diamond", "scn_video_army", "scn_video_multiple", "scn_video_keepshop", "scn_video_employ",
        "scn_video_promotion", "scn_video_drone", "scn_video_upgrade", "scn_video_soldcd", "scn_video_offline",
        "scn_video_grid",
    };

    private ADTrader()
    {
    }

    public void Load(string scene)
    {
        AdAgent.inst.InitAd();
        AdClient.Load(scene);
    }

    public bool IsAvaiable(string scene)
    {
        AdAgent.inst.InitAd();
        return AdClient.IsReady(scene);
    }

    /// <summary>
    /// onClose gets true only for a rewarded video watched to the end. A scene that is not ready
    /// answers false at once and starts a load. Each watched video counts for GameModel, and the
    /// scene is loaded again after every show.
    /// </summary>
    public void Show(string scene, Action<bool> onClose)
    {
        if (!IsAvaiable(scene))
        {
            onClose?.Invoke(false);
            Load(scene);
            return;
        }
        if (!scene.StartsWith("scn_video"))
        {
            AdClient.ShowInterstitial(scene, () =>
            {
                onClose?.Invoke(false);
                Load(scene);
            });
            return;
        }
        AdClient.ShowRewarded(scene, watched =>
        {
            // instHack is null until the lobby has loaded the save.
            if (watched && GameModel.instHack != null)
            {
                GameModel.instHack.OnVideoShowed(1);
            }
            onClose?.Invoke(watched);
            Load(scene);
        });
    }

    /// <summary>
    /// For parameterless callbacks, which run only when the reward is earned. The unused flag keeps
    /// a "delegate { }" argument bound to the Action&lt;bool&gt; overload.
    /// </summary>
    public void Show(string scene, Action onClose, bool unused = false)
    {
        Show(scene, (bool watched) =>
        {
            if (watched)
            {
                onClose?.Invoke();
            }
        });
    }

    /// <summary>
    /// Called by the ad network (through AdAgent) when a scene becomes ready or stops being ready.
    /// </summary>
    public void OnReadyChanged(string scene)
    {
        Message.Send(MsgType.AD_VIDEO_STATE_CHANGE, scene);
    }
}
