/*
 * Typed view of the Ad4UnlockSupervisorFrame dialog, with a scene background, close and ad-watch
 * buttons, a tip text, a reward value text and an avatar. Each is bound by name and cast in
 * ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAd4UnlockSupervisorFrame : GComponent
	{
		public UISceneBgCom comBg;
		public GButton btnClose;
		public UIBtnViewAdBig btnWatchAd;
		public GTextField lblDecTips;
		public GTextField lblRwdValue;
		public UIAvtCom imgAvt;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033enkbikdo2p";

		public static UIAd4UnlockSupervisorFrame CreateInstance()
		{
			return (UIAd4UnlockSupervisorFrame)UIPackage.CreateObject("Lobby", "Ad4UnlockSupervisorFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are looked up by their names in the package.
			this.comBg = (UISceneBgCom)GetChild("comBg");
			this.btnClose = (GButton)GetChild("btnClose");
			this.btnWatchAd = (UIBtnViewAdBig)GetChild("btnWatchAd");
			this.lblDecTips = (GTextField)GetChild("lblDecTips");
			this.lblRwdValue = (GTextField)GetChild("lblRwdValue");
			this.imgAvt = (UIAvtCom)GetChild("imgAvt");
		}
	}
}
