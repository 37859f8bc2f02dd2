/*
 * One row of the Lobby training list, for the id passed to InitInfo. InitInfo loads the training
 * data and the player's supervisor, fills in the locked or normal page, and subscribes
 * UpdateCostom to GrowthManager.calleeSecTicker. Each tick then refreshes the level-up button's
 * cost and enabled state, and Dispose removes the subscription. Try2LvUp spends coins through
 * GameModel to reach the next level. As an IGuideTgt, the row gives a guide its anchor object, the
 * CLK_TRAINING id, and a global rectangle around gpGuideArea.
 */
using UnityEngine;
using System.Numerics;

/// <summary>
/// FairyGUISuporterWgt TrainingItem
/// </summary>
namespace UI.Lobby
{
	public class UITrainingItem : FairyGUI.GComponent, IGuideTgt
    {
        public FairyGUI.Controller ctrlState;
        public FairyGUI.Controller ctrlType;
        public FairyGUI.GGraph gpGuideArea;
        public FairyGUI.GGraph gpGuidePos;
        public FairyGUI.GTextField lblDec;
        public FairyGUI.GTextField lblNpcDec;
        public FairyGUI.GLoader imgName;
        public UIAvtCom imgAvt;
        public FairyGUI.GTextField lblLv;
        public FairyGUI.GButton btnLvUp;
        public const string URL = "ui://q9n2033eamwjhf";

        public static UITrainingItem CreateInstance()
        {
            return (UITrainingItem)FairyGUI.UIPackage.CreateObject("Lobby", "TrainingItem");
        }

        public UITrainingItem()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlState = this.GetController("ctrlState");
            ctrlType = this.GetController("ctrlType");
            gpGuideArea = (FairyGUI.GGraph)this.GetChild("gpGuideArea");
            gpGuidePos = (FairyGUI.GGraph)this.GetChild("gpGuidePos");
            lblDec = (FairyGUI.GTextField)this.GetChild("lblDec");
            lblNpcDec = (FairyGUI.GTextField)this.GetChild("lblNpcDec");
            imgName = (FairyGUI.GLoader)this.GetChild("imgName");
            imgAvt = (UIAvtCom)this.GetChild("imgAvt");
            lblLv = (FairyGUI.GTextField)this.GetChild("lblLv");
            btnLvUp = (FairyGUI.GButton)this.GetChild("btnLvUp");
        }

        public FairyGUI.GObject objGuidePos
        {
            get
            {
                return gpGuidePos;
            }
        }

        public GUIDE_ID guideType
        {
            get
            {
                return GUIDE_ID.CLK_TRAINING;
            }
        }

        public Rect rectKnockout
        {
            get
            {
                // Converts gpGuideArea's position and size from this item's local space to global
                // coordinates.
                return LocalToGlobal( new Rect( gpGuideArea.xy, gpGuideArea.size));
            }
        }

        /// <summary>
        /// _inst can be null. UpdateState then shows the locked page, and Try2LvUp treats the
        /// supervisor as level 0.
        /// </summary>
        TrainingInfo _info;
        Supervisor _inst;

        public void InitInfo( int id)
        {
            _info = TrainingInfoSet.FetchInfo(id);
            _inst = GameModel.instHack.FetchSupervisor(id);

            UpdateState();
            UpdateCostom();
            // Removing before adding keeps a single subscription, so calling InitInfo again on a
            // reused row does not register UpdateCostom twice.
            GrowthManager.calleeSecTicker -= UpdateCostom;
            GrowthManager.calleeSecTicker += UpdateCostom;
        }

        private void UpdateState()
        {
            // Ids start at 1, so id 1 selects page 0 of both this item's ctrlType and the avatar's
            // ctrlType.
            this.ctrlType.selectedIndex = (_info.id - 1);
            this.imgAvt.ctrlType.selectedIndex = (_info.id - 1);
            // The normal page is shown only when a supervisor exists and HasDevourer is true for
            // this id. Every other case goes to the locked page.
            if ( _inst == null)
            {
                UpdateLock();
                return;
            }

            //  监工收管理费是否存在
            if( !GameModel.instHack.HasDevourer(_info.id))
            {
                UpdateLock();
                return;
            }
            UpdateNormal();
        }

        private void UpdateLock()
        {
            this.ctrlState.selectedIndex = 1;
            // The lock page covers two cases. When HasDevourer is true but there is no supervisor,
            // the avatar lock page is 0 and TIPS_88 shows. Otherwise the lock page is 1 and
            // TIPS_87 is formatted with the name.
            imgAvt.ctrlLock.selectedIndex = GameModel.instHack.HasDevourer(this._info.id) ? 0 : 1;
            string empname = DevourerInfoSet.FetchInfo(this._info.id).name;
            // UBB-style [br] and [color] tags put the tip text on a red second line under the
            // name.
            this.lblDec.text = $"{empname}[br][color=#ff4f4f]{GameText.TIPS_62}[/color]";
            this.lblNpcDec.text = GameModel.instHack.HasDevourer(this._info.id) ? GameText.TIPS_88 : string.Format(GameText.TIPS_87, empname);
            this.lblNpcDec.align = FairyGUI.AlignType.Center;
        }

        private void UpdateNormal()
        {
            //  0级效果
            this.ctrlState.selectedIndex = 0;
            // Shows the effect for level lv + 1. For example, a level-2 supervisor shows the
            // level-3 effect text.
            this.lblDec.text = $"{DevourerInfoSet.FetchInfo(_info.id).name}[br][color=#ff4f4f]{SupervisorUtil.FetchEftDec(_inst.id, _inst.lv + 1)}[/color]";
            this.lblNpcDec.text = _info.dec;
            this.lblNpcDec.align = FairyGUI.AlignType.Left;
            // TIPS_63 is formatted with the current level.
            this.lblLv.text = string.Format(GameText.TIPS_63, _inst.lv);
        }

        /// <summary>
        //  每秒更新包含等级切换和显示内容差异
        /// </summary>
        private void UpdateCostom()
        {
            // A cost of -1 marks the top level. The button is disabled, reads MAX, and no coin
            // check is made.
            BigInteger bCost = SupervisorUtil.FetchCurCost(_info.id);
            if ( bCost == -1L)
            {
                this.btnLvUp.enabled = false;
                this.btnLvUp.text = "MAX";
                return;
            }
            // The button is enabled only when coins cover bCost and HasDevourer is true.
            this.btnLvUp.text = BigNumberUtil.Int2Str(bCost, true, 5);
            this.btnLvUp.enabled = GameModel.instHack.coinReadOnly >= bCost && GameModel.instHack.HasDevourer(this._info.id);
        }

        public void Try2LvUp()
        {
            //  是否满足解锁条件
            if (!GameModel.instHack.HasDevourer(this._info.id)) return;

            // When there is no supervisor, the next entry is index 0. Otherwise it is index lv,
            // because lvInfos[k] leads to level k + 1. For example, lv 2 reads lvInfos[2] and
            // levels up to 3.
            TrainingLvEftInfo nextInfo = null;
            if (_inst == null)
            {
                nextInfo = _info.lvInfos[0];
            }
            else
            {
                // When lv is at or past the array length there is no next entry, and nothing
                // happens.
                if (_inst.lv >= _info.lvInfos.Length) return;
                nextInfo = _info.lvInfos[_inst.lv];
            }

            // Returns without feedback when the entry is null or coins are below its bCost.
            if (nextInfo == null || GameModel.instHack.coinReadOnly < nextInfo.bCost) return;
            // Coins are taken before the level change is recorded. The coin effect and the upgrade
            // sound play only after both steps.
            GameModel.instHack.ConsumeCoin(nextInfo.bCost);
            // With no supervisor the new level is 1; otherwise it is lv + 1.
            GameModel.instHack.OnSupervisorLvUp(_info.id, _inst == null ? 1 : _inst.lv + 1);
            UICustomCoinEftCom.FetchInst().Play();
            SoundCache.Play(SoundCache.upgrade);
        }

        public override void Dispose()
        {
            // Without this, the ticker would keep calling UpdateCostom on a disposed row whose
            // _info is null.
            GrowthManager.calleeSecTicker -= UpdateCostom;
            this._info = null;
            this._inst = null;
            base.Dispose();
        }
    }
}
