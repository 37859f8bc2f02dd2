/*
 * A full-screen window for expanding a city. It lists the workshop ids fetched from
 * DevourerInfoSet, and shows the next expansion cost and the diamond reward for watching an ad.
 * Four message listeners hide, show or refresh list rows as firms are set, unset or extracted, and
 * reprice the expansion. The static inst is set in the constructor and cleared in Dispose, so
 * outside code can call ValitifyFirmExtrectPos and PlaySlotIn while the window exists. Expanding
 * spends diamonds and opens the EXTRACT_FIRM window.
 */
using System.Collections.Generic;
using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// 城市拓张界面
/// </summary>
public class CityExpendWindow : WindowExtend
{
  /// <summary>
  /// Each new window overwrites this, and Dispose sets it back to null.
  /// </summary>
  public static CityExpendWindow inst { get; private set; }

    /// <summary>
    /// Position in this list equals the row index in lstFirms, so handlers map a firm id to its row
    /// with IndexOf.
    /// </summary>
    List<int> _lstFirmId;      //作坊id
    CITY_TYPE _type;          //城市类型

    int _rwdAd2Diamond;  //看广告获取的钻石

    /// <summary>
    /// Cached from FetchNextExpendCost. The same value is checked against and spent in
    /// OnExpendClick, and is refreshed on price-change messages.
    /// </summary>
    private int _costExpend;//拓张费用

    private UIExpendFrame _uiPanel;
    public CityExpendWindow(CITY_TYPE type) : base()
    {
        inst = this;
        this._type = type;
        this.useModal = true;
        this.closeWhenEscape = true;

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
        // Listeners are removed before teardown so later messages cannot reach handlers that
        // dereference the nulled _uiPanel.
        ReleaseControl();
        _uiPanel = null;
        base.Dispose();
        inst = null;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _uiPanel = this.contentPane as UIExpendFrame;
        // InitModel must run before InitView, because InitView sizes the list from
        // _lstFirmId.Count.
        InitModel();
        InitView();
        InitControl();
        // The ad is preloaded so it may be available by the time the ad button is clicked.
        ADTrader.inst.Load("scn_video_diamond");
        AnalysticsUtil.CollectCityExpendShow((int)this._type);
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    private void InitModel()
    {
        // Builds a separate list from the fetched ids.
        _lstFirmId = new List<int>(DevourerInfoSet.FetchIdLst());
    }

    private void InitView()
    {
        UpdateAd2Diamond();
        UpdateExpendCost();

        _uiPanel.barCityExpend.UpdateCityInfo(_type);
        _uiPanel.lstFirms.itemRenderer = OnFirmItemRender;
        // Rows hidden by visibility take no space in the layout.
        _uiPanel.lstFirms.foldInvisibleItems = true;
        _uiPanel.lstFirms.numItems = _lstFirmId.Count;
    }

    private void InitControl()
    {
        _uiPanel.btnClose.onClick.Add(OnBackClick);
        _uiPanel.lstFirms.onClickItem.Add(OnFrimItemClick);
        _uiPanel.btnAd2Diamond.onClick.Add(OnAd2DiamondClick);
        _uiPanel.btnExpend.onClick.Add(OnExpendClick);

        // Each listener added here is removed in ReleaseControl; the two must stay paired.
        Message.AddListener(MsgType.EXPEND_UNSET_FIRM, OnFirmUnset);
        Message.AddListener(MsgType.EXPEND_SET_FIRM, OnFirmSet);

        Message.AddListener(MsgType.EXPEND_FIRM_EXTRECT, OnFirmExtrect);
        Message.AddListener(MsgType.EXPEND_EXTRACT_PRICE_CHANGE, OnExtractPriceChange);
    }

    private void ReleaseControl()
    {
        Message.RemoveListener(MsgType.EXPEND_EXTRACT_PRICE_CHANGE, OnExtractPriceChange);
        Message.RemoveListener(MsgType.EXPEND_FIRM_EXTRECT, OnFirmExtrect);

        Message.RemoveListener(MsgType.EXPEND_UNSET_FIRM, OnFirmUnset);
        Message.RemoveListener(MsgType.EXPEND_SET_FIRM, OnFirmSet);
    }

    private void OnFirmSet(object obj)
    {
        int id = (int)obj;
        int idx = _lstFirmId.IndexOf(id);
        // Row lookup by index relies on lstFirms having one child per id, in _lstFirmId order.
        UIFirmItem item = _uiPanel.lstFirms.GetChildAt(idx) as UIFirmItem;
        if (item != null)
            item.visible = false;
    }
    private void OnFirmExtrect(object obj)
    {
        int id = (int)obj;
        _uiPanel.barCityExpend.OnFirmUpdate(id);
        int idx = _lstFirmId.IndexOf(id);
        UIFirmItem item = _uiPanel.lstFirms.GetChildAt(idx) as UIFirmItem;
        if (item != null)
        {
            // The row stays visible only while the firm is placed in no city (CITY_TYPE.NONE). Its
            // display is then refreshed.
            item.visible = ExpendModel.inst.FetchFirmItem(id).city == CITY_TYPE.NONE;
            item.UpdateInfo(id);
        }
    }

    private void OnExtractPriceChange(object obj)
    {
        UpdateExpendCost();

        // Runs after the cost refresh on every price change, until the firm-click guide is
        // finished.
        CheckingGuide();
    }

    private void CheckingGuide()
    {
        if (GuideUtil.HasFinished(GUIDE_ID.CLK_EXPEND_FIRM))
        {
            return;
        }
        int numChildren = _uiPanel.lstFirms.numChildren;
        UIFirmItem item;
        // Points the click guide at the first visible row and stops there. If no row is visible,
        // no guide is shown.
        for (int i = 0; i < numChildren; i++)
        {
            item = _uiPanel.lstFirms.GetChildAt(i) as UIFirmItem;
            if (item.visible)
            {
                GuideUtil.TryShowClkGuide(item);
                break;
            }
        }
    }

    private void OnFirmUnset(object obj)
    {
        int id = (int)obj;
        int idx = _lstFirmId.IndexOf(id);
        UIFirmItem item = _uiPanel.lstFirms.GetChildAt(idx) as UIFirmItem;
        if (item != null)
            item.visible = true;
    }

    private void OnExpendClick(EventContext context)
    {
        // If there are fewer diamonds than the cost, only a tip is shown. For example, a cost of
        // 50 with 30 diamonds spends nothing.
        if (ExpendModel.instHack.cntDiamond < _costExpend)
        {
            WinTool.FlashTip(GameText.TIPS_111);
            return;
        }
        AnalysticsUtil.CollectEvent("plan");
        ExpendModel.instHack.ConsumeDiamond(_costExpend);
        WindowManager.Open(WindowId.EXTRACT_FIRM);
    }

    private void OnAd2DiamondClick(EventContext context)
    {
        if (ADTrader.inst.IsAvaiable("scn_video_diamond"))
        {
            AnalysticsUtil.CollectEvent("video_diamond");

            // The ad is reloaded whether or not a reward is granted. The reward effect plays at
            // the panel's center, the model is credited, and the next reward amount is fetched for
            // the label.
            ADTrader.inst.Show("scn_video_diamond", (bool rwd) =>
                {
                    ADTrader.inst.Load("scn_video_diamond");
                    if (rwd)
                    {
                        UIAdCoinOutEftCom.FetchInst().Play(_uiPanel.LocalToGlobal(new Vector2(_uiPanel.width * 0.5f, _uiPanel.height * 0.5f))
                           , string.Format(GameText.TIPS_65, _rwdAd2Diamond), COIN_OUT_EFT_TYPE.DIAMOND);
                        ExpendModel.instHack.OnAd2DiamondOnce(_rwdAd2Diamond);
                        UpdateAd2Diamond();
                    }
                }
            );
        }
        else
        {
            // When no ad is ready, a load is requested so a later click may succeed.
            ADTrader.inst.Load("scn_video_diamond");
        }
    }
    private void UpdateAd2Diamond()
    {
        this._rwdAd2Diamond = ExpendModel.instHack.FetchRwdAd2Diamond();
        _uiPanel.btnAd2Diamond.lblCoin.text = "+" + this._rwdAd2Diamond;
    }

    /// <summary>
    /// 更新拓张开销
    /// </summary>
    private void UpdateExpendCost()
    {
        _costExpend = ExpendModel.instHack.FetchNextExpendCost();
        _uiPanel.btnExpend.text = this._costExpend.ToString();
    }

    private void OnFrimItemClick(EventContext context)
    {
        UIFirmItem item = context.data as UIFirmItem;
        // Opens the firm window with this city, the clicked row's scene id and true.
        WindowManager.Open(WindowId.FIRM_OP, _type, item.sceneId, true);
    }

    private void OnBackClick(EventContext context)
    {
        this.Close();
    }

    private void OnFirmItemRender(int index, GObject item)
    {
        UIFirmItem firm = item as UIFirmItem;
        int id = _lstFirmId[index];
        firm.UpdateInfo(id);
        // A row is shown only while CanFirmBeSet is true for its id.
        firm.visible = ExpendModel.instHack.CanFirmBeSet(id);
    }

    public void DevAd2Diamond()
    {
        // Grants the ad reward without showing an ad, using the same three steps as the rewarded
        // callback.
        UIAdCoinOutEftCom.FetchInst().Play(_uiPanel.LocalToGlobal(new Vector2(_uiPanel.width * 0.5f, _uiPanel.height * 0.5f))
                           , string.Format(GameText.TIPS_65, _rwdAd2Diamond), COIN_OUT_EFT_TYPE.DIAMOND);
        ExpendModel.instHack.OnAd2DiamondOnce(_rwdAd2Diamond);
        UpdateAd2Diamond();
    }
    public void Ad2UnlockSot()
    {
        _uiPanel.barCityExpend.DevUnlock();
    }
    public Vector2 ValitifyFirmExtrectPos(int id)
    {
        CityInst inst = ExpendModel.instHack.FetchCityInst(_type);
        // Positions are checked in order: ad slot, free slot, then list row. A hidden row yields
        // Vector2.zero. For example, an id that is neither slot's firm and whose row is hidden
        // returns (0,0).
        if (inst.firmAd == id)
        {
            return _uiPanel.barCityExpend.slotAd.itemFirm.FetchPos();
        }
        else if (inst.firmFree == id)
        {
            return _uiPanel.barCityExpend.slotNormal.itemFirm.FetchPos();
        }
        int idx = _lstFirmId.IndexOf(id);
        UIFirmItem item = _uiPanel.lstFirms.GetChildAt(idx) as UIFirmItem;
        if (item.visible)
        {
            // The scroll is not animated, so the row's position is already final when it is read.
            _uiPanel.lstFirms.ScrollToView(idx, false);//横向滚动还有问题,这里不要用横向滚动
            return item.FetchPos();
        }

        return Vector2.zero;
    }

    /// <summary>
    /// 播放上架动画
    /// </summary>
    public void PlaySlotIn(int id)
    {
        CityInst inst = ExpendModel.instHack.FetchCityInst(_type);
        // Only firms held in the ad slot or the free slot play a slot-in animation; any other id
        // does nothing.
        if (inst.firmAd == id)
        {
            _uiPanel.barCityExpend.slotAd.tlSlotIn.Play();
        }
        else if (inst.firmFree == id)
        {
            _uiPanel.barCityExpend.slotNormal.tlSlotIn.Play();
        }
    }
}
