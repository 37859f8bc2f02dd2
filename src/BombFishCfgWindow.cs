/*
 * A developer tuning panel that edits static movement values for four fish launchers and the bomb.
 * Text edits are parsed and written straight into UIFishLuncher.arrLuncherIvt,
 * UIFishLuncher.arrSpeed and UIFishBomb.speed, with the launcher chosen by the edited field's
 * data. Two buttons overwrite everything with fixed presets A and B and then ask UIPirateSeaWorld
 * to refresh. Another button copies the current static values back into the fields.
 */
using DG.Tweening;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// 动态炸弹鱼开关
/// </summary>
public class BombFishCfgWindow : WindowExtend
{
    private UIBombFishCfgFrame _uiPanel;
    /// <summary>
    /// InitDevModel fills slot i with (Ease)i for i from 0 to 29, and arrEaseName[i] with that
    /// value's enum text.
    /// </summary>
    Ease[] arrEaseAll = new Ease[30];
    string[] arrEaseName = new string[30];
    public BombFishCfgWindow() : base()
    {
        // Modal, closable with Escape, centered, and scaled in and out over 0.3 s with back
        // easing.
        this.useModal = true;
        this.closeWhenEscape = true;

        fitType = FitScreen.Center;
        fadeInType = FadeInType.ScaleIn;
        fadeInEase = EaseType.BackOut;
        fadeInDuration = 0.3f;
        fadeOutType = FadeOutType.ScaleOut;
        fadeOutEase = EaseType.BackIn;
        fadeOutDuration = 0.3f;
    }

    public override void Dispose()
    {
        _uiPanel = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        // If the content pane is not a UIBombFishCfgFrame, _uiPanel is null and InitDevControl
        // throws on its first dereference.
        _uiPanel = this.contentPane as UIBombFishCfgFrame;
        InitDevModel();
        InitDevControl();
    }

    private void OnCloseClick(EventContext context)
    {
        Close();
    }

    private void InitDevModel()
    {
        for (int i = 0; i < arrEaseAll.Length; i++)
        {
            arrEaseAll[i] = (Ease)i;
            // Enum-to-string gives the member name, or the bare number if no member has that
            // value.
            arrEaseName[i] = ((Ease)i) + "";
        }
    }

    private void OnSltEaseRender(int index, GObject item)
    {
        item.text = arrEaseName[index];
    }
    private void InitDevControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnFromCache.onClick.Add(OnFromCacheClick);
        // All four interval fields share one handler, and all four speed fields share another.
        // Each handler reads the launcher index from the sender's data.
        _uiPanel.lblFish0Itv.onChanged.Add(OnFishIvtChanged);
        _uiPanel.lblFish1Itv.onChanged.Add(OnFishIvtChanged);
        _uiPanel.lblFish2Itv.onChanged.Add(OnFishIvtChanged);
        _uiPanel.lblFish3Itv.onChanged.Add(OnFishIvtChanged);

        _uiPanel.lblFish0Speed.onChanged.Add(OnFishSpeedChanged);
        _uiPanel.lblFish1Speed.onChanged.Add(OnFishSpeedChanged);
        _uiPanel.lblFish2Speed.onChanged.Add(OnFishSpeedChanged);
        _uiPanel.lblFish3Speed.onChanged.Add(OnFishSpeedChanged);

        _uiPanel.btnA.onClick.Add(OnAClick);
        _uiPanel.btnB.onClick.Add(OnBClick);

        _uiPanel.lblBombSpeed.onChanged.Add(OnBombSpeedChanged);

        _uiPanel.lblBombCnt.onChanged.Add(OnBombCntChanged);
    }

    private void OnBClick(EventContext context)
    {
        SetBCfg();
    }

    private void OnAClick(EventContext context)
    {
        SetACfg();
    }

    private void OnFromCacheClick(EventContext context)
    {
        _uiPanel.lblFish0Itv.text = UIFishLuncher.arrLuncherIvt[0] + "";
        _uiPanel.lblFish1Itv.text = UIFishLuncher.arrLuncherIvt[1] + "";
        _uiPanel.lblFish2Itv.text = UIFishLuncher.arrLuncherIvt[2] + "";
        _uiPanel.lblFish3Itv.text = UIFishLuncher.arrLuncherIvt[3] + "";

        _uiPanel.lblFish0Speed.text = UIFishLuncher.arrSpeed[0] + "";
        _uiPanel.lblFish1Speed.text = UIFishLuncher.arrSpeed[1] + "";
        _uiPanel.lblFish2Speed.text = UIFishLuncher.arrSpeed[2] + "";
        _uiPanel.lblFish3Speed.text = UIFishLuncher.arrSpeed[3] + "";

        // The bomb count field is not refilled here.
        _uiPanel.lblBombSpeed.text = UIFishBomb.speed + "";
    }

    private void OnBombSpeedChanged(EventContext context)
    {
        // Text that is not a number, empty or a lone "-" or ".", is ignored and leaves the speed
        // unchanged.
        float value;
        if (!float.TryParse(_uiPanel.lblBombSpeed.text, out value))
        {
            return;
        }
        UIFishBomb.speed = value;
    }

    private void OnBombCntChanged(EventContext context)
    {
        int value;
        if (!int.TryParse(_uiPanel.lblBombCnt.text, out value))
        {
            return;
        }
        // Each change event whose text parses calls AppendBomb with the whole number now in the
        // field, not the difference from the last value.
        UITntItemCom.inst.AppendBomb(value);
    }

    private void OnFishIvtChanged(EventContext context)
    {
        float value;
        if (!float.TryParse((context.sender as GObject).text, out value))
        {
            return;
        }
        // data must hold an integer such as "2". Otherwise int.Parse throws after the text has
        // already parsed. With data 2, the handler writes arrLuncherIvt[2] and refreshes child
        // "posFish2".
        int index = int.Parse(((context.sender as GObject).data) + "");
        UIFishLuncher.arrLuncherIvt[index] = value;
        (UIPirateSeaWorld.inst.GetChild("posFish" + index) as UIFishLuncher).UpdateIvt();
    }

    private void OnFishSpeedChanged(EventContext context)
    {
        float value;
        if (!float.TryParse((context.sender as GObject).text, out value))
        {
            return;
        }
        int index = int.Parse(((context.sender as GObject).data) + "");
        // Only the static array is written; no refresh call is made here, unlike the presets.
        UIFishLuncher.arrSpeed[index] = value;
    }

    /// <summary>
    /// A组配置
    /// </summary>
    private void SetACfg()
    {
        // Preset A, written in full before either refresh call so both refreshes read a complete
        // set.
        UIFishLuncher.arrLuncherIvt[0] = 8;
        UIFishLuncher.arrLuncherIvt[1] = 1.8f;
        UIFishLuncher.arrLuncherIvt[2] = 2.2f;
        UIFishLuncher.arrLuncherIvt[3] = 2.6f;
        UIFishLuncher.arrSpeed[0] = 400;
        UIFishLuncher.arrSpeed[1] = 200;
        UIFishLuncher.arrSpeed[2] = 225;
        UIFishLuncher.arrSpeed[3] = 250;
        UIFishBomb.speed = 400;

        // Speeds are refreshed first, then launcher intervals; preset B uses the same order.
        UIPirateSeaWorld.inst.UpdateFishSpeed();
        UIPirateSeaWorld.inst.UpdateLuncherIvt();
    }

    /// <summary>
    /// B组配置
    /// </summary>
    private void SetBCfg()
    {
        UIFishLuncher.arrLuncherIvt[0] = 4;
        UIFishLuncher.arrLuncherIvt[1] = 5;
        UIFishLuncher.arrLuncherIvt[2] = 3;
        UIFishLuncher.arrLuncherIvt[3] = 5;

        UIFishLuncher.arrSpeed[0] = 70;
        UIFishLuncher.arrSpeed[1] = 60;
        UIFishLuncher.arrSpeed[2] = 120;
        UIFishLuncher.arrSpeed[3] = 50;

        UIFishBomb.speed = 360;

        UIPirateSeaWorld.inst.UpdateFishSpeed();
        UIPirateSeaWorld.inst.UpdateLuncherIvt();
    }
}
