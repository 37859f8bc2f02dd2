/*
 * Typed view of the Ad4LvUpFrame dialog: a close button, an ad-watch button and two tip text
 * fields, bound by name in ConstructFromXML. The class holds no logic.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAd4LvUpFrame : GComponent
	{
		public GButton btnClose;
		public UIBtnViewAdBig btnWatchAd;
		public GTextField lblLvupTips;
		public GTextField lblDecTips;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033efbz1dnqv";

		public static UIAd4LvUpFrame CreateInstance()
		{
			return (UIAd4LvUpFrame)UIPackage.CreateObject("Lobby", "Ad4LvUpFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.btnClose = (GButton)GetChild("btnClose");
			this.btnWatchAd = (UIBtnViewAdBig)GetChild("btnWatchAd");
			this.lblLvupTips = (GTextField)GetChild("lblLvupTips");
			this.lblDecTips = (GTextField)GetChild("lblDecTips");
		}
	}
}
