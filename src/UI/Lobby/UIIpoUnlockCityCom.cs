/*
 * Binds the IpoUnlockCityCom component's requirement label and its iconCity child. The cast fails
 * if the package builds iconCity as any class other than UICityIconInIpo.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIIpoUnlockCityCom : GComponent {
		public GTextField lblNeed;
		public UICityIconInIpo iconCity;
		public const string URL = "ui://q9n2033et0fekdo33";

		public static UIIpoUnlockCityCom CreateInstance() {
			return (UIIpoUnlockCityCom)UIPackage.CreateObject("Lobby", "IpoUnlockCityCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.lblNeed = (GTextField)GetChild("lblNeed");
			this.iconCity = (UICityIconInIpo)GetChild("iconCity");
		}
	}
}
