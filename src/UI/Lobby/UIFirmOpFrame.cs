/*
 * Binds the FirmOpFrame component's state controller, close, set and unset buttons, a UIFirmItem
 * and the scene name and current and next effect labels to fields while FairyGUI builds it from
 * the Lobby package.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFirmOpFrame : GComponent {
		public Controller ctrlState;
		public GButton btnClose;
		public UIFirmItem itemFirm;
		public GTextField lblSceneName;
		public GTextField lblCurEffect;
		public GTextField lblNextEffect;
		public GButton btnUnset;
		public GButton btnSet;
		public const string URL = "ui://q9n2033efp4vdnxi";

		public static UIFirmOpFrame CreateInstance() {
			return (UIFirmOpFrame) UIPackage.CreateObject("Lobby", "FirmOpFrame");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			btnClose = (GButton)GetChild("btnClose");
			// Being a UIFirmItem, this child can be filled for a scene id through its UpdateInfo.
			itemFirm = (UIFirmItem)GetChild("itemFirm");
			lblSceneName = (GTextField)GetChild("lblSceneName");
			lblCurEffect = (GTextField)GetChild("lblCurEffect");
			lblNextEffect = (GTextField)GetChild("lblNextEffect");
			btnUnset = (GButton)GetChild("btnUnset");
			btnSet = (GButton)GetChild("btnSet");
		}
	}
}
