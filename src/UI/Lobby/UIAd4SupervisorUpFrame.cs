/*
 * Typed view of the Ad4SupervisorUpFrame dialog, with close and ad-watch buttons, an avatar
 * component and tip and cost text fields. Each is looked up by name and cast to its type when the
 * component is built from XML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAd4SupervisorUpFrame : GComponent
	{
		public GButton btnClose;
		public UIAvtCom comAvt;
		public UIBtnViewAdBig btnWatchAd;
		public GTextField lblLvupTips;
		public GTextField lblDecTips;
		public GTextField lblCostValue;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033ei59xkdo2t";

		public static UIAd4SupervisorUpFrame CreateInstance()
		{
			return (UIAd4SupervisorUpFrame)UIPackage.CreateObject("Lobby", "Ad4SupervisorUpFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The casts assume the package gives each named child the matching type.
			this.btnClose = (GButton)GetChild("btnClose");
			this.comAvt = (UIAvtCom)GetChild("comAvt");
			this.btnWatchAd = (UIBtnViewAdBig)GetChild("btnWatchAd");
			this.lblLvupTips = (GTextField)GetChild("lblLvupTips");
			this.lblDecTips = (GTextField)GetChild("lblDecTips");
			this.lblCostValue = (GTextField)GetChild("lblCostValue");
		}
	}
}
