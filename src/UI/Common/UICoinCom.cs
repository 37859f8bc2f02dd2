/*
 * Shows the player's coin count and records where flying coins should land. On its first add to
 * the stage an instance joins a static list, takes the game model and subscribes to coin-change
 * messages to refresh its label; Dispose reverses the list entry and the subscription. Size and
 * position events copy the fly-in marker's world position into a static field, so it holds the
 * value written most recently by any instance.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
namespace UI.Common
{
    public class UICoinCom : GButton
    {
        /// <summary>
        /// Holds instances in the order they were first added to the stage; an entry leaves only
        /// through Dispose.
        /// </summary>
        public static List<UICoinCom> lstUICoin = new List<UICoinCom>();

        /// <summary>
        /// 全局上一个生成的金币FlyInPosUI的坐标，用于计算飞行的目标位置
        /// </summary>
        public static Vector3 posGlobal = Vector3.zero;

        public Controller ctrlType;
        public GGraph gpFlyInPos;
        public GImage imgBG;
        public GImage imgCoin;
        public GTextField lblCoin;
        public GLabel lblDevInfo;
        public FairyGUI.Transition tlFlyIn;
        public FairyGUI.Transition tlBounceOut;

        public const string URL = "ui://qkml7bqka1h55z";

        private GameModel _model;

        public static UICoinCom CreateInstance()
        {
            return (UICoinCom)UIPackage.CreateObject("Common", "CoinCom");
        }

        public UICoinCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlType = GetController("ctrlType");
            gpFlyInPos = (GGraph)GetChild("gpFlyInPos");
            imgBG = (GImage)GetChild("imgBG");
            imgCoin = (GImage)GetChild("imgCoin");
            lblCoin = (GTextField)GetChild("lblCoin");
            lblDevInfo = (GLabel)GetChild("lblDevInfo");
            tlFlyIn = GetTransition("tlFlyIn");
            tlBounceOut = GetTransition("tlBounceOut");
        }

        /// <summary>
        /// Returns the most recently added live instance, or null when the list is empty; for
        /// example, after A then B are added it returns B, and A again once B is disposed.
        /// </summary>
        public static UICoinCom topCom
        {
            get
            {
                if (0 == lstUICoin.Count) return null;
                return lstUICoin[lstUICoin.Count - 1];
            }
        }

        /// <summary>
        /// base.ConstructFromResource builds the children and runs ConstructFromXML, so the fields
        /// used by the handlers and by InitDevInfo are already set.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            onAddedToStage.Add(OnAddedToStage);
            
            onSizeChanged.Add(OnChangePos);
            onPositionChanged.Add(OnChangePos);

            InitDevInfo();
        }

        private void OnChangePos(EventContext context)
        {
            posGlobal = gpFlyInPos.displayObject.gameObject.transform.position;
        }

        public override void Dispose()
        {
            // Removing the entry first keeps topCom from returning a disposed component.
            lstUICoin.Remove(this);

            ReleaseControl();
            _model = null;
            base.Dispose();
        }

        private void OnAddedToStage(EventContext context)
        {
            // Unsubscribing makes this setup run once per instance, so a later re-add neither
            // lists it twice nor subscribes to messages twice.
            onAddedToStage.Remove(OnAddedToStage);

            // _model must be set before InitView, because OnCoinChange reads its coin value.
            _model = GameModel.inst;
            lstUICoin.Add(this);
            
            InitView();
            InitControl();

            posGlobal = gpFlyInPos.displayObject.gameObject.transform.position;
        }

        private void InitView()
        {
            OnCoinChange(null);
        }

        private void InitControl()
        {
            onClick.Add(OnClick);
            Message.AddListener(MsgType.COIN_CHANGE, OnCoinChange);
        }

        private void ReleaseControl()
        {
            Message.RemoveListener(MsgType.COIN_CHANGE, OnCoinChange);
        }

        private void OnClick(EventContext context)
        {
        }

        private void OnCoinChange(object obj)
        {
            // The message argument is ignored, which lets InitView pass null to fill the label on
            // first show.
            lblCoin.text = BigNumberUtil.Int2Str(_model.coin);
        }

        private void InitDevInfo()
        {
            // 正式不显示开发信息
            lblDevInfo.Dispose();
        }

        private void UpdateDevInfo()
        {
            
        }
    }
}
