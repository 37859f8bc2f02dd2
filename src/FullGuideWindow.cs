/*
 * Shows one full-screen lobby guide step over the UI. Depending on the guide id, it builds a
 * dialog box, a pointing bubble with a cut-out mask, a two-step tip bubble, or a looping sweep
 * animation. Clicks do nothing for the first 1.5 seconds. After that, a click either finishes the
 * guide through GuideUtil.FinishGuide or moves the tips forward. Finishing broadcasts a message
 * that GuideManager answers by calling FadeOutClose. Disposing the window broadcasts
 * LOBBY_GUIDE_CLOSED, which the manager uses to chain the next guide.
 */
using UI.Lobby;
using FairyGUI;
using UnityEngine;

public class FullGuideWindow : WindowExtend
{
    private UIFullGuideFrame _frmGuide;
    private UIGuidePopCom _comGuideBubble;
    private UIGuideTipCom _comTipBubble;
    private UIGuideDialogCom _comGuideDialog;
    private UIGuideAdClusterCom _comGuideAdClusterMv;

    /// <summary>
    /// The guide step this window shows. It picks the view built in OnShown and the click response
    /// in OnStageTouched, and it is the payload of the closed message.
    /// </summary>
    private GUIDE_ID _type;
    /// <summary>
    /// _objGuidePos anchors the bubbles. _rectArea is a global-space rectangle for the mask hole,
    /// and it is Rect.zero when the window is built from a bare id.
    /// </summary>
    private GObject _objGuidePos;
    private Rect _rectArea;

    /// <summary>
    /// Index of the next tip in _lstMultiTips. NextTips reads it, so tips show in list order, and
    /// the guide finishes once the index reaches the list count.
    /// </summary>
    private int _curStateIdx;
    private System.Collections.Generic.List<string> _lstMultiTips;
    /// <summary>
    /// Controller index to select for each tip, paired by position with _lstMultiTips.
    /// </summary>
    private System.Collections.Generic.List<int> _lstMultiState; 
    public GUIDE_ID guideType { get => _type; }
    
    
    /// <summary>
    /// Built from a bare id, so the mask rectangle is Rect.zero.
    /// </summary>
    public FullGuideWindow(GUIDE_ID type, GObject objGuidePos)
    {
        Init(type, objGuidePos, Rect.zero);
    }

    public FullGuideWindow(IGuideTgt tgt)
    {
        Init(tgt.guideType, tgt.objGuidePos, tgt.rectKnockout);
    }

    /// <summary>
    /// Both constructors call this. The window is non-modal and full screen, and a click on the
    /// modal layer does not close it, so only the guide's own click handling or FadeOutClose ends
    /// it.
    /// </summary>
    private void Init(GUIDE_ID type, GObject objGuidePos, Rect area)
    {
        useModal = false;
        fitType = FitScreen.FullScreen;
        _type = type;
        _objGuidePos = objGuidePos;
        _rectArea = area;
        
        
        
        closeWhenClickModal = false;
    }

    /// <summary>
    /// Removes the pending interactive timer first, so OnDelayInteractive cannot run on a disposed
    /// window. The closed message goes out last, after teardown, and GuideManager uses it to start
    /// follow-up guides.
    /// </summary>
    public override void Dispose()
    {
        ReleaseControl();
        
        base.Dispose();
        
        Message.Send(MsgType.LOBBY_GUIDE_CLOSED, _type);
    }
    
    protected override void OnInit ()
    {
        base.OnInit ();
        
        _frmGuide = this.contentPane as UIFullGuideFrame;
        
        InitView();
        InitControl();

        // Clicks are handled only after this one-shot 1.5-second timer adds OnStageTouched, so
        // taps made before then do nothing.
        Timers.inst.Add(1.5f, 1, OnDelayInteractive);
    }

    protected override void OnShown ()
    {
        base.OnShown ();

        // Each listed type builds exactly one of the four views. FadeOutClose relies on this to
        // find which view to fade.
        switch (_type)
        {
            case GUIDE_ID.DLG_FIRST:
            case GUIDE_ID.DLG_SEC_LV_UP:
            case GUIDE_ID.DLG_UP_8:
            case GUIDE_ID.DLG_UNLOCK_SEC:
            case GUIDE_ID.DLG_ACV_WIN:
            case GUIDE_ID.DLG_IPO_WIN:
            case GUIDE_ID.DLG_PST_UP:
                ShowDialog();
                break;
            case GUIDE_ID.CLK_INCOME:
            case GUIDE_ID.CLK_SEC_LV_UP:
            case GUIDE_ID.CLK_UNLOCK_SEC:
            case GUIDE_ID.CLK_TRAINNIG_BTN:
            case GUIDE_ID.CLK_TRAINING:
            case GUIDE_ID.CLK_EXPEND_FIRM:
                ShowGuideBubble();
                break;
            case GUIDE_ID.CLK_IPO_BTN:
                ShowGuideBubble(false);
                break;
            case GUIDE_ID.TIP_ACV_BTN:
                ShowTipsBubble();
                break;
            case GUIDE_ID.MV_SWEEP_AD:
                ShowMvSweepAd();
                break;
        }
        
        // Records the show analytics event. The finish event is sent by GuideManager when the
        // guide completes.
        GuideUtil.SendGuideEvent(_type, false);

        StayClose2TargetWindow();
    }

    /// <summary>
    /// GuideManager calls this when the guide finishes. It resets the controller to state 0, then
    /// plays the fade-out of the first view that exists and closes when the fade ends. The early
    /// returns keep Close from being queued twice.
    /// </summary>
    public void FadeOutClose()
    {
        _frmGuide.ctrlState.selectedIndex = 0;
        
        if (_comGuideBubble != null)
        {
            _comGuideBubble.tlFadeOut.Play(Close);
            return;
        }
        
        if (_comGuideDialog != null)
        {
            _comGuideDialog.tlFadeOut.Play(Close);
            return;
        }
        
        if (_comTipBubble != null)
        {
            _comTipBubble.tlFadeOut.Play(Close);
            return;
        }
        
        if (_comGuideAdClusterMv != null)
        {
            _comGuideAdClusterMv.tlFadeOut.Play(Close);
            return;
        }
    }

    private void InitView()
    {
        
    }

    private void InitControl()
    {
        
    }

    private void ReleaseControl()
    {
        Timers.inst.Remove(OnDelayInteractive);
    }

    /// <summary>
    /// Click response once the window is interactive. Dialog types, CLK_IPO_BTN and MV_SWEEP_AD
    /// finish on any click, and the tip guide steps through its tips. The other click guides ignore
    /// the tap and finish only when GuideManager sees the real action, such as the income collect
    /// message.
    /// </summary>
    private void OnStageTouched(EventContext context)
    {
        switch (_type)
        {
            case GUIDE_ID.DLG_FIRST:
            case GUIDE_ID.DLG_SEC_LV_UP:
            case GUIDE_ID.DLG_UP_8:
            case GUIDE_ID.DLG_UNLOCK_SEC:
            case GUIDE_ID.DLG_ACV_WIN:
            case GUIDE_ID.CLK_IPO_BTN:
            case GUIDE_ID.DLG_IPO_WIN:
            case GUIDE_ID.DLG_PST_UP:
            case GUIDE_ID.MV_SWEEP_AD:
                GuideUtil.FinishGuide(_type);
                break;
            case GUIDE_ID.TIP_ACV_BTN:
                NextTips();
                break;
            case GUIDE_ID.CLK_INCOME:
            case GUIDE_ID.CLK_SEC_LV_UP:
            case GUIDE_ID.CLK_UNLOCK_SEC:
            case GUIDE_ID.CLK_TRAINNIG_BTN:
            case GUIDE_ID.CLK_TRAINING:
                break;
        }
    }

    /// <summary>
    /// Creates the pointing bubble at the target. With a mask, the fade-in runs first, then
    /// OnDelayChangeState switches to state 1, and the mask hole is sized to _rectArea. Without a
    /// mask, the window and frame become opaque so they take touches, and state 2 is selected at
    /// once.
    /// </summary>
    private void ShowGuideBubble(bool needMask = true)
    {
        _comGuideBubble = UIGuidePopCom.CreateInstance();
        
        _comGuideBubble.SetDirection(_type);

        AddChild(_comGuideBubble);

        Vector2 posBubble = PosBubble2Local();

        _comGuideBubble.ShowTips(posBubble.x, posBubble.y, GuideUtil.Type2Tips(_type));

        if (needMask)
        {
            _comGuideBubble.tlFadeIn.Play(OnDelayChangeState);
            
            UpdateMask();
        }
        else
        {
            opaque = true;
            _frmGuide.opaque = true;
            _frmGuide.ctrlState.selectedIndex = 2;
        }
    }
    
    /// <summary>
    /// Two-step tip. The call here shows GUIDE_9 with state 2, the next click shows GUIDE_15 with
    /// state 1, and the click after that finishes the guide.
    /// </summary>
    private void ShowTipsBubble()
    {
        _lstMultiTips = new System.Collections.Generic.List<string>()
        {
            GameText.GUIDE_9,
            GameText.GUIDE_15
        };

        _lstMultiState = new System.Collections.Generic.List<int>()
        {
            2,
            1
        };
        
        _comTipBubble = UIGuideTipCom.CreateInstance();

        AddChild(_comTipBubble);
        
        Vector2 posBubble = PosBubble2Local();

        _comTipBubble.xy = posBubble;

        _comTipBubble.tlFadeIn.Play();

        opaque = true;
        _frmGuide.opaque = true;
        
        NextTips();
        
        UpdateMask();
    }

    /// <summary>
    /// Trace: with _curStateIdx 0, it shows entry 0 and the index becomes 1. The next call shows
    /// entry 1 and the index becomes 2. With two entries, the third call finds 2 not below 2 and
    /// finishes the guide. The analytics event fires for every tip shown.
    /// </summary>
    private void NextTips()
    {
        if (_curStateIdx < _lstMultiTips.Count)
        {
            _comTipBubble.title.text = _lstMultiTips[_curStateIdx];
            _frmGuide.ctrlState.selectedIndex = _lstMultiState[_curStateIdx];
            ++_curStateIdx;
            AnalysticsUtil.CollectEvent("guide_achive2");
        }
        else
        {
            GuideUtil.FinishGuide(_type);
        }
    }

    private void OnDelayChangeState()
    {
        _frmGuide.ctrlState.selectedIndex = 1;
    }

    private void ShowDialog()
    {
        _frmGuide.ctrlState.selectedIndex = 0;
        
        _comGuideDialog = UIGuideDialogCom.CreateInstance();

        // Pins the dialog 126 pixels above the window bottom. For example, a window height of 1334
        // and a dialog height of 300 give y 908.
        _comGuideDialog.y = height - _comGuideDialog.height - 126;
        
        AddChild(_comGuideDialog);

        _comGuideDialog.lblContent.text = GuideUtil.Type2Tips(_type);
        
        _comGuideDialog.tlFadeIn.Play();
    }

    private void ShowMvSweepAd()
    {
        _frmGuide.ctrlState.selectedIndex = 0;
        
        _comGuideAdClusterMv = UIGuideAdClusterCom.CreateInstance();
        _comGuideAdClusterMv.tlFadeIn.Play();
        AddChild(_comGuideAdClusterMv);

        // All four hook labels in the sweep timeline spawn a coin effect at the finger. Playing
        // with -1 repeats the sweep until the window closes.
        _comGuideAdClusterMv.tlSweep.SetHook("evtPlayCoin", OnPlayCoin);
        _comGuideAdClusterMv.tlSweep.SetHook("evtPlayCoin1", OnPlayCoin);
        _comGuideAdClusterMv.tlSweep.SetHook("evtPlayCoin2", OnPlayCoin);
        _comGuideAdClusterMv.tlSweep.SetHook("evtPlayCoin3", OnPlayCoin);
        _comGuideAdClusterMv.tlSweep.Play(-1, 0f, null);
        
        // Not touchable, so taps pass through to the window's own click handler.
        _comGuideAdClusterMv.touchable = false;

        // Centers the component. For example, a window width of 750 and a component width of 500
        // give x 125.
        _comGuideAdClusterMv.x = (width - _comGuideAdClusterMv.width) * 0.5f;
        _comGuideAdClusterMv.y = (height - _comGuideAdClusterMv.height) * 0.5f;
    }

    private void OnPlayCoin()
    {
        // Takes the finger's position inside its own image from gpPos and turns it into stage
        // coordinates for the shared coin effect.
        var posGlobal = _comGuideAdClusterMv.imgFinger.LocalToGlobal(_comGuideAdClusterMv.imgFinger.gpPos.xy);
        
        UI.Lobby.UICustomCoinEftCom.FetchInst().Play(posGlobal);
    }

    /// <summary>
    /// Maps the target's position from its parent's space to stage space, then into this window's
    /// space. Returns the window origin when the target or its parent is missing.
    /// </summary>
    private Vector2 PosBubble2Local()
    {
        if (_objGuidePos == null || _objGuidePos.parent == null)
        {
            return Vector2.zero;
        }
            
        var posGlobal = _objGuidePos.parent.LocalToGlobal(_objGuidePos.xy);
        return GlobalToLocal(posGlobal);
    }

    private void StayClose2TargetWindow()
    {
    }

    /// <summary>
    /// Converts the global _rectArea into frame coordinates and fits gpMask to it. With Rect.zero,
    /// the mask has zero size.
    /// </summary>
    private void UpdateMask()
    {
        Rect rectMaskArea = _frmGuide.GlobalToLocal(_rectArea);
        _frmGuide.gpMask.SetXY(rectMaskArea.x, rectMaskArea.y);
        _frmGuide.gpMask.SetSize(rectMaskArea.width, rectMaskArea.height);
    }

    /// <summary>
    /// Runs once, 1.5 seconds after init. From then on, clicks anywhere on the window reach
    /// OnStageTouched.
    /// </summary>
    private void OnDelayInteractive(object param)
    {
        onClick.Add(OnStageTouched);
    }
}
