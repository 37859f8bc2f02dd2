/*
 * Binds the named children of the Lobby package's IPOFrame component to typed fields so callers
 * can drive the frame. CreateInstance asks UIPackage to build the object and casts it, and
 * FairyGUI then calls ConstructFromXML, which looks up each controller and child by name. The
 * class has no behavior of its own: callers choose the ctrlState page, fill the labels and wire
 * the buttons.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine;
using TouchScript;
using FairyGUI.Utils;
using LitJson;
using UI.Selected;

namespace UI.Lobby {
	public class UIIPOFrame : GComponent {
		public Controller ctrlState;
		public GButton btnClose;
		public UIIpoDecCom comDec;
		public UIIpoUnlockCityCom comUnlock;
		public GTextField lbl;
		public UIBtnLvUp btnLevelUp;
		public UIBtnViewAd btnAd4CD;
		public GTextField lblIpoReq;
		public GImage imgIpoPg;
		public GTextField lblNextValue;
		public GTextField lblNextCd;
		public GTextField lblPg;
		public const string URL = "ui://q9n2033ei6tednml";

		public static UIIPOFrame CreateInstance() {
			return (UIIPOFrame)UIPackage.CreateObject("Lobby", "IPOFrame");
		}

		/// <summary>
		/// The base call must come first so the children exist before the name lookups. GetChild
		/// returns null for a missing name, and a child of another type makes the cast throw.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlState = GetController("ctrlState");
			this.btnClose = (GButton)GetChild("btnClose");
			this.comDec = (UIIpoDecCom)GetChild("comDec");
			this.comUnlock = (UIIpoUnlockCityCom)GetChild("comUnlock");
			this.lbl = (GTextField)GetChild("lbl");
			this.btnLevelUp = (UIBtnLvUp)GetChild("btnLevelUp");
			this.btnAd4CD = (UIBtnViewAd)GetChild("btnAd4CD");
			this.lblIpoReq = (GTextField)GetChild("lblIpoReq");
			this.imgIpoPg = (GImage)GetChild("imgIpoPg");
			this.lblNextValue = (GTextField)GetChild("lblNextValue");
			this.lblNextCd = (GTextField)GetChild("lblNextCd");
			this.lblPg = (GTextField)GetChild("lblPg");
		}


	}
}
