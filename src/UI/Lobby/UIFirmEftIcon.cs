/*
 * Shows a city icon and a multiplier for the firm tied to one scene id. It hides itself when that
 * scene has no firm or its city is NEWER. InitScene stores the id and refreshes. While the
 * component lives, it also refreshes on EXPEND_SET_FIRM and EXPEND_UNSET_FIRM messages that carry
 * the same id. Listeners are added in ConstructFromResource and removed in Dispose, and the two
 * sets must stay matched.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFirmEftIcon : GComponent {
		public Controller ctrlCity;
		public UICityIcon iconCity;
		public GTextField lblEftValue;
		public const string URL = "ui://q9n2033eoyvcdnxk";
		private int _sceneId;

		public static UIFirmEftIcon CreateInstance() {
			return (UIFirmEftIcon) UIPackage.CreateObject("Lobby", "FirmEftIcon");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlCity = GetController("ctrlCity");
			iconCity = (UICityIcon)GetChild("iconCity");
			lblEftValue = (GTextField)GetChild("lblEftValue");
		}

		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Message.AddListener(MsgType.EXPEND_SET_FIRM, OnUpdateFirm);
			Message.AddListener(MsgType.EXPEND_UNSET_FIRM, OnUpdateFirm);
		}

		public override void Dispose() {
			Message.RemoveListener(MsgType.EXPEND_SET_FIRM, OnUpdateFirm);
			Message.RemoveListener(MsgType.EXPEND_UNSET_FIRM, OnUpdateFirm);
			base.Dispose();
		}

		private void OnUpdateFirm(object obj) {
			// The payload is unboxed as an int scene id, so a payload of any other type throws
			// here. Before InitScene the id is 0, so messages for scene 0 also refresh this icon.
			if (_sceneId != (int)obj) return;
			UpdateInfo();
		}
		
		public void InitScene(int id) {
			_sceneId = id;
			UpdateInfo();
		}

		private void UpdateInfo() {
			FirmItem config = ExpendModel.instHack.FetchFirmItem(_sceneId);
			if (config == null || config.city == CITY_TRADE_TYPE.NEWER) {
				visible = false;
				return;
			}
			visible = true;
			
			// The city enum's number selects the icon page, so enum values must line up with the
			// page order of iconCity's ctrlCity. An eftValue of 2 shows "X2".
			iconCity.ctrlCity.selectedIndex = (int)config.city;
			lblEftValue.text = "X" + config.eftValue;
		}
	}
}
