/*
 * A map entry for one city, chosen by the page of its own ctrlType controller cast to CITY_TYPE.
 * InitInfo reads ExpendModel to set the unlocked state, the tip popup and the red-dot tip. It runs
 * again whenever ctrlType changes. Clicking an unlocked city opens the EXPEND_CITY window and
 * clears the tip. EXPEND_MULTI_CHANGE messages refresh the popup only while the city shows as
 * unlocked.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	public class UICityItem : GComponent
    {
        public Controller ctrlState;
		public Controller ctrlType;
        public Controller ctrlTips;
        public UICityTipPop popTip;
		public UICityIcon iconCity;
		public UIRedTipsCom comTips;
		public const string URL = "ui://q9n2033efp4vdnx6";
		/// <summary>
		/// Derived from ctrlType in InitInfo, so it is stale until InitInfo has run after a page
		/// change.
		/// </summary>
		private CITY_TYPE _type;

		public static UICityItem CreateInstance()
		{
			return (UICityItem)UIPackage.CreateObject("Lobby", "CityItem");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			ctrlType = GetController("ctrlType");
			ctrlTips = GetController("ctrlTips");
			popTip = (UICityTipPop)GetChild("popTip");
			iconCity = (UICityIcon)GetChild("iconCity");
			comTips = (UIRedTipsCom)GetChild("comTips");
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
            ctrlType.onChanged.Add(OnStateChange);
            onClick.Add(OnCityClick);
            Message.AddListener(MsgType.EXPEND_MULTI_CHANGE, OnFirmChange);
            InitInfo();
		}

        private void OnCityClick(EventContext context)
        {
            // Clicks on a locked city do nothing.
            if (ExpendModel.instHack.HasUnlockCity(_type))
            {
                WindowManager.Open(WindowId.EXPEND_CITY, _type);
                ctrlTips.selectedIndex = 0;
                ExpendModel.instHack.OnCityClicked(_type);
            }
        }

        /// <summary>
        /// A ctrlType change picks another city. The click and message handlers are attached once,
        /// at construction.
        /// </summary>
        private void OnStateChange(EventContext context)
        {
            InitInfo();
        }

        public override void Dispose()
        {
            Message.RemoveListener(MsgType.EXPEND_MULTI_CHANGE, OnFirmChange);
            base.Dispose();
        }

        private void InitInfo()
        {
            _type = (CITY_TYPE)ctrlType.selectedIndex;
            // A WIP page returns before any lookup, so state, popup and tip keep their previous
            // values.
            if (_type == CITY_TYPE.WIP)
            {
                return;
            }

            CityInst city = ExpendModel.instHack.FetchCityInst(_type);
            // ctrlState page 1 means unlocked; OnFirmChange relies on it.
            ctrlState.selectedIndex = ExpendUtil.HasUnlockCity(city) ? 1 : 0;
            popTip.UpdateInfo(city, _type);

            UpdateTips(ExpendModel.instHack.NeedTipCityClick(_type));
        }

        private void OnFirmChange(object obj)
        {
            // Locked cities ignore firm changes; their popup shows the unlock cost instead.
            if (ctrlState.selectedIndex == 1)
            {
                popTip.UpdateInfo(ExpendModel.instHack.FetchCityInst(_type), _type);
            }
        }

        public void UpdateTips(bool show)
        {
            if (show)
            {
                ctrlTips.selectedIndex = 1;
                // The check avoids restarting a tip animation that is already running.
                if (!comTips.tlTips.playing)
                {
                    // A times value of -1 makes the transition loop until Stop is called.
                    comTips.tlTips.Play(-1, 0, null);
                }
            }
            else
            {
                ctrlTips.selectedIndex = 0;
                comTips.tlTips.Stop();
            }	
        }
    }
}
