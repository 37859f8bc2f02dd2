/*
 * Binds the offline reward frame: a gpPosFlyMoney graph, a close button, a UIBtnViewAdBig ad
 * button, and labels for the offline coin amount and the offline seconds. It has no behavior, so
 * callers fill the labels and wire the buttons.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIOfflineRewardFrame : GComponent {
		public GGraph gpPosFlyMoney;
		public GButton btnClose;
		public UIBtnViewAdBig btnWatchAd;
		public GTextField lblOfflineCoin;
		public GTextField lblOfflineSec;
		public const string URL = "ui://q9n2033efjtfdnmd";

		public static UIOfflineRewardFrame CreateInstance() {
			return (UIOfflineRewardFrame)UIPackage.CreateObject("Lobby", "OfflineRewardFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.gpPosFlyMoney = (GGraph)GetChild("gpPosFlyMoney");
			this.btnClose = (GButton)GetChild("btnClose");
			this.btnWatchAd = (UIBtnViewAdBig)GetChild("btnWatchAd");
			this.lblOfflineCoin = (GTextField)GetChild("lblOfflineCoin");
			this.lblOfflineSec = (GTextField)GetChild("lblOfflineSec");
		}
	}
}
