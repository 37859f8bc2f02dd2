/*
 * Single shared coordinator that turns game messages into lobby guide windows and marks guides
 * finished. Init subscribes once to the show, closed and finished messages and to several gameplay
 * messages. Show requests open FullGuideWindow. Finished guides trigger the finish analytics event
 * and a fade-out of matching windows. Closed guides send the request for the next guide in a
 * chain. Gameplay handlers finish click guides when the player does the guided action, and each
 * coin change checks whether the training or IPO click guide should be requested.
 */
using UnityEngine;

public class GuideManager
{
    private static readonly GuideManager _inst = new GuideManager();

    public static GuideManager inst => _inst;

    private GuideManager() {}
    
    /// <summary>
    /// Guards Init so the listeners are added only once; adding them again would run each handler
    /// twice per message.
    /// </summary>
    private bool hasInit;
    
    public void Init()
    {
        if(hasInit)
            return;
        
        hasInit = true;
        
        InitControl();
    }

    private void InitControl()
    {
        Message.AddListener(MsgType.LOBBY_SHOW_GUIDE, OnShowGuide);
        Message.AddListener(MsgType.LOBBY_GUIDE_CLOSED, OnGuideClosed);
        Message.AddListener(MsgType.LOBBY_GUIDE_FINISHED, OnGuideFinished);
        
        Message.AddListener(MsgType.GUIDE_CLT_INCOME_MANUALLY, OnCltIncomeManually);
        Message.AddListener(MsgType.GUIDE_SEC_LV_UP_MANUALLY, OnSecLvUpManually);
        Message.AddListener(MsgType.GUIDE_SEC_UNLOCK_MANUALLY, OnSecUnlockManually);
        Message.AddListener(MsgType.LOBBY_TRAINING_OPENED, OnTrainingOpen);
        Message.AddListener(MsgType.LOBBY_ACHIEVE_OPENED, OnAchieveOpen);
        Message.AddListener(MsgType.LOBBY_SUPERVISOR_LV_UP, OnSupervisorLvUp);
        Message.AddListener(MsgType.LOBBY_DEVOURER_LV_UP, OnDevourerLvUp);
        Message.AddListener(MsgType.LOBBY_IPO_OPEN, OnIpoOpen);
        
        Message.AddListener(MsgType.COIN_CHANGE, OnCheckGuide);
    }

    /// <summary>
    /// The payload is either an IGuideTgt or a boxed GUIDE_ID. An IGuideTgt opens at once with its
    /// mask area. A bare GUIDE_ID opens only if no guide window of that id is already shown.
    /// </summary>
    private void OnShowGuide(System.Object obj)
    {
        IGuideTgt tgt = obj as IGuideTgt;

        if (tgt != null)
        {
            WindowManager.Open(WindowId.FULL_GUIDE,  tgt);
            return;
        }
        
        GUIDE_ID id = (GUIDE_ID) obj;
        
        if (HasOpenCurrently(id))
            return;
       
        WindowManager.Open(WindowId.FULL_GUIDE,  id, null);
    }

    /// <summary>
    /// Reached from GuideUtil.FinishGuide unless that call ran silently.
    /// </summary>
    private void OnGuideFinished(System.Object obj)
    {
        var id = (GUIDE_ID) obj;
        GuideUtil.SendGuideEvent(id, true);
        CloseRelayWindow(id);
    }
    
    /// <summary>
    /// Chains guides: closing some dialogs requests the click guide that follows, and closing the
    /// sweep animation opens the ad window. Other ids end the chain here.
    /// </summary>
    private void OnGuideClosed(System.Object obj)
    {
        GUIDE_ID id = (GUIDE_ID) obj;

        switch (id)
        {
            case GUIDE_ID.DLG_FIRST:
                Message.Send(MsgType.GUIDE_REQ_INCOME_GUIDE, null);
                break;
            case GUIDE_ID.DLG_SEC_LV_UP:
                Message.Send(MsgType.GUIDE_REQ_LV_UP_GUIDE, null);
                break;
            case GUIDE_ID.DLG_UNLOCK_SEC:
                Message.Send(MsgType.GUIDE_REQ_UNLOCK_GUIDE, null);
                break;
            case GUIDE_ID.CLK_TRAINNIG_BTN:
                Message.Send(MsgType.GUIDE_REQ_TRAINING_MANUALLY, null);
                break;
            case GUIDE_ID.MV_SWEEP_AD:
                WindowManager.Open(WindowId.AD_FLY_CLUSTER);
                break;
        }
    }

    private void OnCltIncomeManually(System.Object obj)
    {
        GuideUtil.FinishGuide(GUIDE_ID.CLK_INCOME);
    }
    
    private void OnSecLvUpManually(System.Object obj)
    {
        GuideUtil.FinishGuide(GUIDE_ID.CLK_SEC_LV_UP);
    }

    /// <summary>
    /// Marks DLG_UP_8 finished without the finished message, so its analytics event and window fade
    /// are skipped. It then finishes the unlock click guide normally.
    /// </summary>
    private void OnSecUnlockManually(System.Object obj)
    {
        GuideUtil.FinishGuide(GUIDE_ID.DLG_UP_8, false, true);
        GuideUtil.FinishGuide(GUIDE_ID.CLK_UNLOCK_SEC);
    }
    

    private void OnTrainingOpen(System.Object obj)
    {
        GuideUtil.FinishGuide(GUIDE_ID.CLK_TRAINNIG_BTN);
    }

    private void OnAchieveOpen(System.Object obj)
    {
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_ACV_WIN);
    }

    private void OnIpoOpen(System.Object obj)
    {
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_IPO_WIN);
    }
    
    private void OnSupervisorLvUp(System.Object obj)
    {
        GuideUtil.FinishGuide(GUIDE_ID.CLK_TRAINING);
    }

    /// <summary>
    /// Only devourer 1 reaching exactly level 10 offers the DLG_UP_8 dialog. Other ids or levels
    /// return early.
    /// </summary>
    private void OnDevourerLvUp(System.Object obj)
    {
        if ((int) obj != 1)
            return;

        var devourer = GameModel.instHack.FetchDevourer((int) obj);
        
        if(devourer == null || devourer.lv != 10)
            return;
        
        GuideUtil.TryShowDialogGuide(GUIDE_ID.DLG_UP_8);
    }
    
    /// <summary>
    /// Fades out every open guide window whose type matches, looking each one up again by uuid.
    /// </summary>
    private void CloseRelayWindow(GUIDE_ID id)
    {
        var lst = WindowManager.GetWindows<FullGuideWindow>(WindowId.FULL_GUIDE);
        
        foreach (var window in lst)
        {
            if(window.guideType != id)
                continue;
            (WindowManager.GetWindow(window.uuid) as FullGuideWindow).FadeOutClose();
        }
    }

    /// <summary>
    /// True as soon as any open guide window has this type.
    /// </summary>
    private bool HasOpenCurrently(GUIDE_ID id)
    {
        var lst = WindowManager.GetWindows<FullGuideWindow>(WindowId.FULL_GUIDE);
        
        foreach (var window in lst)
        {
            if(window.guideType != id)
                continue;
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs on every coin change, so each request repeats until its guide is marked finished. It
    /// fires only while the main root is on top.
    /// </summary>
    private void OnCheckGuide(System.Object obj)
    {
        if (!GuideUtil.HasFinished(GUIDE_ID.CLK_TRAINNIG_BTN) && UIStacker.MainRootOnTop() && SupervisorUtil.CanUnlock1st())
        {
            Message.Send(MsgType.GUIDE_REQ_CLK_TRAINING, null);
        }

        if (!GuideUtil.HasFinished(GUIDE_ID.CLK_IPO_BTN) && UIStacker.MainRootOnTop() && IPOUtil.CanOpenIpo())
        {
            Message.Send(MsgType.GUIDE_REQ_CLK_IPO, null);
        }
    }
}
