/*
 * Modal full-screen list of the achievement stages for one id, either the global achievement set
 * or one devourer's. The current achievement level is read once in the constructor and used by the
 * item renderer to mark each stage as reached or not. Clicking a stage fills the title and effect
 * text and switches the panel's ctrlSlt controller to page 1.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLogic;
using UI.Lobby;
using UnityEngine;

public class AchieveBriefWindow : WindowExtend
{
    private IList<AchieveInfo> _lstAchieve;
    private int _id;

    private int _curALv;

    private string _strNameDevourer;

    private UIAchieveStageFrame _uiPanel;
    
    public AchieveBriefWindow(int id)
    {
        // The level comes from globalAchieveLv for the global id, otherwise from the devourer's
        // aLv, falling back to 0 when FetchDevourer returns null so every stage shows as
        // unreached.
        _id = id;

        if (_id == AchieveInfoSet.GLOBAL_ACHIEVE_ID)
        {
            _curALv = GameModel.instHack.globalAchieveLv;
        }
        else
        {
            Devourer devourer = GameModel.instHack.FetchDevourer(id);
            _curALv = (null == devourer) ? 0 : devourer.aLv;
        }

        useModal = true;
        closeWhenEscape = true;
        fitType = FitScreen.FullScreen;

        fadeInType = FadeInType.DownIn;
        fadeInEase = EaseType.SineIn;
        fadeInDuration = 0.3f;

        fadeOutType = FadeOutType.DownOut;
        fadeOutEase = EaseType.SineOut;
        fadeOutDuration = 0.3f;
    }

    public override void Dispose()
    {
        ReleaseControl();

        _uiPanel = null;

        base.Dispose();
    }
    
    protected override void OnInit()
    {
        base.OnInit();

        _uiPanel = contentPane as UIAchieveStageFrame;

        InitView();

        InitControl();
    }

    #region 初始化

    private void InitView()
    {
        _lstAchieve = AchieveInfoSet.FetchAchieves(_id);

        // The renderer is set before numItems, because assigning numItems is what creates and
        // renders the list items.
        _uiPanel.lstStage.itemRenderer = OnItemRender;
        _uiPanel.lstStage.numItems = _lstAchieve.Count;
    }

    private void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnBackClick);
        _uiPanel.lstStage.onClickItem.Add(OnItemClick);
    }
    
    private void ReleaseControl()
    {
    }
    
    #endregion

    #region 事件
    
    private void OnBackClick(EventContext context)
    {
        Close();
    }

    private void OnItemRender(int index, GObject item)
    {
        UIAchieveStageItem grid = item as UIAchieveStageItem;
        grid.lblDevourerLv.text = _lstAchieve[index].sLv.ToString();
        grid.lblStageLv.text = _lstAchieve[index].lv.ToString();
        grid.iconHead.ctrlType.selectedIndex = _id;

        // Page 0 marks a reached stage and page 1 an unreached one: with _curALv 3, a stage of lv
        // 3 gets 0 and one of lv 5 gets 1.
        grid.ctrlState.selectedIndex = (_curALv >= _lstAchieve[index].lv) ? 0 : 1;
    }
    
    private void OnItemClick(EventContext context)
    {
        int idx = _uiPanel.lstStage.GetChildIndex(context.data as GObject);

        _uiPanel.lblTitleName.text = _lstAchieve[idx].name;

        if (_id == AchieveInfoSet.GLOBAL_ACHIEVE_ID)
        {
            _uiPanel.lblSltEft.text = string.Format(GameText.TIPS_68, AchieveUtil.FetchEftDec(_lstAchieve[idx], false));
        }
        else
        {
            // The devourer name is looked up on the first click only and reused on later clicks.
            if (null == _strNameDevourer)
            {
                _strNameDevourer = DevourerInfoSet.FetchInfo(_id).name;
            }
            _uiPanel.lblSltEft.text = string.Format(GameText.TIPS_69, AchieveUtil.FetchEftDec(_lstAchieve[idx], false), _strNameDevourer);
        }

        _uiPanel.ctrlSlt.selectedIndex = 1;
    }
    #endregion
}
