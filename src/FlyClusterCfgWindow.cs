/*
 * Edits the static FlyClusterCfg tuning values, plus two UIShrimpTrapCom values, live from a
 * dialog. InitDevModel fills parallel arrays of the first 30 DOTween Ease values and their names.
 * These feed the total-ease dropdown and the multi-select ease list. Each input's change handler
 * parses its text and writes one static field at once, and the from-cache button copies the
 * current static values back into the inputs.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UI.Lobby;

public class FlyClusterCfgWindow : WindowExtend
{
    private UIFlyClusterCfgFrame _uiPanel;

    public FlyClusterCfgWindow()
    {
        useModal = true;
        closeWhenEscape = true;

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

        _uiPanel = contentPane as UIFlyClusterCfgFrame;
        InitDevModel();
        InitDevView();
        InitDevControl();
    }

    private void OnCloseClick(EventContext context)
    {
        Close();
    }

    /// <summary>
    /// Parallel arrays in which index i holds (Ease)i and its name, so a list or dropdown index
    /// maps straight to an Ease.
    /// </summary>
    private DG.Tweening.Ease[] arrEaseAll = new DG.Tweening.Ease[30];
    private string[] arrEaseName = new string[30];
    private void InitDevModel()
    {
        // Casts the integers 0 to 29 to Ease, so the choices are the enum values with those
        // numbers.
        for (int i = 0; i < arrEaseAll.Length; i++)
        {
            arrEaseAll[i] = (DG.Tweening.Ease)i;
            arrEaseName[i] = ((DG.Tweening.Ease)i).ToString();
        }
    }

    private void InitDevView()
    {
        _uiPanel.dSltTotalEase.items = arrEaseName;

        _uiPanel.lstSltEase.itemRenderer = OnSltEaseRender;
        _uiPanel.lstSltEase.numItems = arrEaseAll.Length;
    }

    private void OnSltEaseRender(int index, GObject item)
    {
        item.text = arrEaseName[index];
    }

    private void InitDevControl()
    {
        _uiPanel.btnClose.onClick.Add(OnCloseClick);
        _uiPanel.btnFromCache.onClick.Add(OnFromCacheClick);
        _uiPanel.lstSltDir.onClickItem.Add(OnDirSltChange);
        _uiPanel.lstSltEase.onClickItem.Add(OnEaseSltChange);
        _uiPanel.dSltTotalEase.onChanged.Add(OnTotalEaseChange);
        _uiPanel.dSltTime.onChanged.Add(OnTypeChange);
        _uiPanel.lblTotalCnt.onChanged.Add(OnTotalCntChanged);
        _uiPanel.lblTotalDur.onChanged.Add(OnTotalDurChanged);
        _uiPanel.lblRamdonOffset.onChanged.Add(OnRamdonOffsetChanged);
        _uiPanel.lblMinDur.onChanged.Add(OnMinDurChanged);
        _uiPanel.lblMaxDur.onChanged.Add(OnMaxDurChanged);
        _uiPanel.lblTimeDur.onChanged.Add(OnTimeDurChanged);
        _uiPanel.lblBorderOffset.onChanged.Add(OnBorderChanged);
    }

    private void OnBorderChanged(EventContext context)
    {
        // Text that is not a number, empty or a lone "-" or ".", is ignored, so the last value
        // stays.
        float value;
        if (!float.TryParse(_uiPanel.lblBorderOffset.text, out value))
        {
            return;
        }
        FlyClusterCfg.borderOffset = value;
    }

    /// <summary>
    /// Uses the same parse-or-keep rule as the float inputs, but for an int.
    /// </summary>
    private void OnTimeDurChanged(EventContext context)
    {
        int value;
        if (!int.TryParse(_uiPanel.lblTimeDur.text, out value))
        {
            return;
        }
        FlyClusterCfg.secTotalActive = value;
    }

    private void OnTypeChange(EventContext context)
    {
        // Dropdown index 1 sets isCnt4End, and any other index clears it.
        FlyClusterCfg.isCnt4End = _uiPanel.dSltTime.selectedIndex == 1;
    }

    private void OnFromCacheClick(EventContext context)
    {
        // Fills every input from the current static values.
        _uiPanel.lblTotalCnt.text = FlyClusterCfg.totalCnt.ToString();
        _uiPanel.lblTotalDur.text = FlyClusterCfg.durAllAtk.ToString();
        _uiPanel.lblRamdonOffset.text = FlyClusterCfg.randomOffset.ToString();
        _uiPanel.lblMinDur.text = FlyClusterCfg.durMin.ToString();
        _uiPanel.lblMaxDur.text = FlyClusterCfg.durMax.ToString();
        _uiPanel.lblTimeDur.text = FlyClusterCfg.secTotalActive.ToString();
        _uiPanel.lblBorderOffset.text = FlyClusterCfg.borderOffset.ToString();
        // Lists are shown comma-joined with a trailing comma, so two directions read "x,y,", and
        // an empty list shows an empty label.
        string showDir = "";
        for (int i = 0; i < FlyClusterCfg.lstDirection.Count; i++)
        {
            showDir += FlyClusterCfg.lstDirection[i].ToString() + ",";
        }
        _uiPanel.lblDir.text = showDir;

        showDir = "";
        for (int i = 0; i < FlyClusterCfg.lstRandomEase.Count; i++)
        {
            showDir += FlyClusterCfg.lstRandomEase[i].ToString() + ",";
        }
        _uiPanel.lblEaseSlt.text = showDir;

        // Array.IndexOf returns -1 when easeTotal is not among the 30 array values.
        _uiPanel.dSltTotalEase.selectedIndex = System.Array.IndexOf(arrEaseAll, FlyClusterCfg.easeTotal);
        _uiPanel.dSltTime.selectedIndex = FlyClusterCfg.isCnt4End ? 1 : 0;
    }

    private void OnMaxDurChanged(EventContext context)
    {
        float value;
        if (!float.TryParse(_uiPanel.lblMaxDur.text, out value))
        {
            return;
        }
        FlyClusterCfg.durMax = value;
    }

    private void OnMinDurChanged(EventContext context)
    {
        float value;
        if (!float.TryParse(_uiPanel.lblMinDur.text, out value))
        {
            return;
        }
        FlyClusterCfg.durMin = value;
    }

    private void OnRamdonOffsetChanged(EventContext context)
    {
        float value;
        if (!float.TryParse(_uiPanel.lblRamdonOffset.text, out value))
        {
            return;
        }
        FlyClusterCfg.randomOffset = value;
    }

    private void OnTotalDurChanged(EventContext context)
    {
        float value;
        if (!float.TryParse(_uiPanel.lblTotalDur.text, out value))
        {
            return;
        }
        UIShrimpTrapCom.durSec = value;
    }

    private void OnTotalCntChanged(EventContext context)
    {
        int value;
        if (!int.TryParse(_uiPanel.lblTotalCnt.text, out value))
        {
            return;
        }
        FlyClusterCfg.totalCnt = value;
    }

    private void OnTotalEaseChange(EventContext context)
    {
        // The dropdown index goes straight into arrEaseAll, which holds because the dropdown items
        // are arrEaseName in the same order.
        UIShrimpTrapCom.easeTrap = arrEaseAll[_uiPanel.dSltTotalEase.selectedIndex];
    }

    private void OnEaseSltChange(EventContext context)
    {
        // Each click rebuilds the whole random-ease list from the current selection, replaces the
        // old list object, and echoes the chosen names in lblEaseSlt.
        List<int> lst = _uiPanel.lstSltEase.GetSelection();
        List<Ease> lstEase = new List<Ease>();
        string content = "";
        foreach (int item in lst)
        {
            lstEase.Add(arrEaseAll[item]);
            content += arrEaseName[item] + ",";
        }
        FlyClusterCfg.lstRandomEase = lstEase;
        _uiPanel.lblEaseSlt.text = content;
    }

    private void OnDirSltChange(EventContext context)
    {
        // Each selected row index is cast to FLY_DIRECTION, so row order must match the enum's
        // numbering from 0, and an empty selection stores an empty list.
        List<int> lst = _uiPanel.lstSltDir.GetSelection();
        List<FLY_DIRECTION> lstDir = new List<FLY_DIRECTION>();

        foreach (int item in lst)
        {
            lstDir.Add((FLY_DIRECTION)item);
        }

        FlyClusterCfg.lstDirection = lstDir;
    }
}
