/*
 * Binds the IpoUnlockCom component: a ctrlRound controller, a requirement label and two
 * UIIpoUnlockItem children, item0 and item1. It has no behavior, so callers fill the items and
 * pick the round page.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	/*
	 IPO解锁相关
	 */
	public class UIIpoUnlockCom : GComponent {
		public Controller ctrlRound;
		public GTextField lblNeed;
		public UIIpoUnlockItem item0;
		public UIIpoUnlockItem item1;
		public const string URL = "ui://q9n2033ei6tednmx";

		public static UIIpoUnlockCom CreateInstance() {
			return (UIIpoUnlockCom)UIPackage.CreateObject("Lobby", "IpoUnlockCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlRound = GetController("ctrlRound");
			this.lblNeed = (GTextField)GetChild("lblNeed");
			this.item0 = (UIIpoUnlockItem)GetChild("item0");
			this.item1 = (UIIpoUnlockItem)GetChild("item1");
		}
	}
}
