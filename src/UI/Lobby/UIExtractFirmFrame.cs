/*
 * Binds the ExtractFirmFrame component's state controller, a pair of firm items marked new and
 * old, tip and value labels, a close button of the ad-button class and five transitions to fields
 * while it is built from the Lobby package. This class only exposes them and neither plays the
 * transitions nor switches the controller.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIExtractFirmFrame : GComponent {
		public Controller ctrlState;
		public UIFirmItem itemFirmNew;
		public UIFirmItem itemFirmOld;
		public GTextField lblUpTip;
		public GTextField lblEftValue;
		public UIBtnViewAdNoIcon btnClose;
		public Transition tlNew;
		public Transition tlLvUp;
		public Transition tlApproach;
		public Transition tlLvUpEnd;
		public Transition tlLvUpAll;
		public const string URL = "ui://q9n2033eoyvcdny2";

		public static UIExtractFirmFrame CreateInstance() {
			return (UIExtractFirmFrame) UIPackage.CreateObject("Lobby", "ExtractFirmFrame");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			// Controllers and transitions are fetched with GetController and GetTransition by
			// name, not GetChild, because they are not display children.
			ctrlState = GetController("ctrlState");
			itemFirmNew = (UIFirmItem)GetChild("itemFirmNew");
			itemFirmOld = (UIFirmItem)GetChild("itemFirmOld");
			lblUpTip = (GTextField)GetChild("lblUpTip");
			lblEftValue = (GTextField)GetChild("lblEftValue");
			// The close button is cast to UIBtnViewAdNoIcon, so the package child must be created
			// as that class.
			btnClose = (UIBtnViewAdNoIcon)GetChild("btnClose");
			tlNew = GetTransition("tlNew");
			tlLvUp = GetTransition("tlLvUp");
			tlApproach = GetTransition("tlApproach");
			tlLvUpEnd = GetTransition("tlLvUpEnd");
			tlLvUpAll = GetTransition("tlLvUpAll");
		}
	}
}
