/*
 * Shows the two firm slots of one city: a free slot and an ad slot, both filled from the CityInst
 * that ExpendModel returns. UpdateCityInfo looks up the city, sets the icon page and draws both
 * slots. The set and unset firm messages and the slot clicks all read that stored city afterwards.
 * A slot value of -1 on the ad slot makes a click show a rewarded video, and a reward sets the
 * value to 0. A value above 0 is a firm id, and clicking that slot opens the firm window.
 */
using FairyGUI;
using FairyGUI.Utils;
using LitJson;
using UnityEngine;

namespace UI.Lobby
{
	public class UICityExpendBar : GComponent
	{

		public UICityIcon iconCity;
		public UICityFirmSlot slotNormal;
		public UICityFirmSlot slotAd;
		public const string URL = "ui://q9n2033efp4vdnxf";

		/// <summary>
		/// Set by the last UpdateCityInfo call that found a city, and cleared in Dispose. Every
		/// message and click handler below reads it, so UpdateCityInfo must have succeeded before
		/// any of them fires.
		/// </summary>
		private CityInst _instCity;

		public static UICityExpendBar CreateInstance()
		{
			return (UICityExpendBar)UIPackage.CreateObject("Lobby", "CityExpendBar");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			iconCity = (UICityIcon)GetChild("iconCity");
			slotNormal = (UICityFirmSlot)GetChild("slotNormal");
			slotAd = (UICityFirmSlot)GetChild("slotAd");
		}

        public override void ConstructFromResource()
        {
			base.ConstructFromResource();
            // Listeners are attached here, after ConstructFromXML has bound slotNormal and slotAd.
            InitControl();
        }

        public override void Dispose()
        {
            _instCity = null;
            ReleaseControl();
            base.Dispose();
        }

        public void UpdateCityInfo(CITY_TYPE type)
        {
            // If ExpendModel has no instance for this type, the method returns with _instCity null
            // and leaves the icon and slots as they were.
            _instCity = ExpendModel.instHack.FetchCityInst(type);
            if (_instCity == null)
            {
                return;
            }

            // The icon's ctrlCity page index is the CITY_TYPE value itself.
            iconCity.ctrlCity.selectedIndex = (int)type;
            UpdateSlotInfo(slotNormal, _instCity.firmFree);
            UpdateSlotInfo(slotAd, _instCity.firmAd);
        }

        public void OnFirmUpdate(int id)
        {
            // Boxes the id and takes the same path as an EXPEND_SET_FIRM message.
            OnFirmSet(id);
        }

        ///////////////////////////////  private   ////////////////////////////////

        private void InitControl()
        {
            slotNormal.onClick.Add(OnNormalClick);
            slotAd.onClick.Add(OnAdClick);
            Message.AddListener(MsgType.EXPEND_UNSET_FIRM, OnFirmUnset);
            Message.AddListener(MsgType.EXPEND_SET_FIRM, OnFirmSet);
        }

        private void ReleaseControl()
        {
            // Only the message listeners are removed here; the slot click handlers are left in
            // place.
            Message.RemoveListener(MsgType.EXPEND_UNSET_FIRM, OnFirmUnset);
            Message.RemoveListener(MsgType.EXPEND_SET_FIRM, OnFirmSet);
        }

        private void OnFirmUnset(object obj)
        {
            // An unset message carries no useful id, so both slots are redrawn from the stored
            // city.
            UpdateSlotInfo(slotNormal, _instCity.firmFree);
            UpdateSlotInfo(slotAd, _instCity.firmAd);
        }

        private void OnFirmSet(object obj)
        {
            int id = (int)obj;
            // Only the slot whose stored firm id equals the message id is redrawn. If both match,
            // the free slot wins. An id in neither slot changes nothing.
            if (_instCity.firmFree == id)
            {
                UpdateSlotInfo(slotNormal, _instCity.firmFree);
                return;
            }

            if (_instCity.firmAd == id)
            {
                UpdateSlotInfo(slotAd, _instCity.firmAd);
                return;
            }
        }

        private void OnAdClick(EventContext context)
        {
            // An ad slot value of -1 means a click shows the rewarded video instead of the slot
            // menu. A granted reward sets the value to 0, which draws as ctrlState 0 and ctrlFirm
            // 0, and saves the model.
            if (_instCity.firmAd == -1)
            {
                AnalysticsUtil.CollectEvent("video_chain");
                ADTrader.inst.Show("scn_video_grid", delegate(bool rwd)
                {
                    // Load runs whether or not the reward was granted.
                    ADTrader.inst.Load("scn_video_grid");
                    if (rwd)
                    {
                        _instCity.firmAd = 0;
                        ExpendModel.instHack.AutoSave();
                        UpdateSlotInfo(slotAd, _instCity.firmAd);
                    }
                });
                return;
            }

            OnSlotClick(slotAd);
        }

        private void OnNormalClick(EventContext context)
        {
            OnSlotClick(slotNormal);
        }

        private void OnSlotClick(UICityFirmSlot slot)
        {
            // Page 0 of ctrlFirm means the slot holds no firm id above 0. A tip is shown instead
            // of the firm window, and its text depends on HasIdleFirm.
            if (slot.ctrlFirm.selectedIndex == 0)
            {
                WinTool.ShowConfirm(ExpendModel.instHack.HasIdleFirm() ? GameText.TIPS_109 : GameText.TIPS_110, "");
                return;
            }

            // FIRM_OP receives the city type, the slot firm's sceneId and false, in that order.
            object[] args = new object[3];
            args[0] = _instCity.type;
            args[1] = slot.itemFirm.sceneId;
            args[2] = false;
            WindowManager.Open(WindowId.FIRM_OP, args);
        }

        private void UpdateSlotInfo(UICityFirmSlot slot, int firmId)
        {
            // Maps a firm id to controller pages. For example, -1 gives ctrlState 1 and ctrlFirm
            // 0; 0 gives 0 and 0; 7 gives 0 and 1 and loads firm 7 into itemFirm. Ids below -1
            // fall in the same case as 0.
            slot.ctrlState.selectedIndex = firmId == -1 ? 1 : 0;
            slot.ctrlFirm.selectedIndex = firmId > 0 ? 1 : 0;
            if (firmId > 0) 
            {
                slot.itemFirm.UpdateInfo(firmId);
            }
            
        }
        
        /// <summary>
        /// Runs the ad slot's reward steps directly, with no video shown.
        /// </summary>
        public void DevUnlock()
        {
            _instCity.firmAd = 0;
            ExpendModel.instHack.AutoSave();
            UpdateSlotInfo(slotAd, _instCity.firmAd);
        }
	}
}
