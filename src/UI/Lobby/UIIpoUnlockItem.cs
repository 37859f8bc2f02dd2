/*
 * Binds the IpoUnlockItem component's UIAchieveHeadIcon child and its name label to fields, so a
 * parent such as UIIpoUnlockCom can set them for each item.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	/*
	 IPO解锁项 迷你成就图标 云朵图片
	 */
	public class UIIpoUnlockItem : GComponent {
		public UIAchieveHeadIcon iconHead;
		public GTextField lblName;
		public const string URL = "ui://q9n2033eqafhdntc";

		public static UIIpoUnlockItem CreateInstance() {
			return (UIIpoUnlockItem)UIPackage.CreateObject("Lobby", "IpoUnlockItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.iconHead = (UIAchieveHeadIcon)GetChild("iconHead");
			this.lblName = (GTextField)GetChild("lblName");
		}
	}
}
