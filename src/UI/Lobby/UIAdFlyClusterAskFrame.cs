/*
 * Typed view of the AdFlyClusterAskFrame dialog: close and confirm buttons, a tip text, and a
 * progress image with its text, each bound by name in ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAdFlyClusterAskFrame : GComponent
	{
		public GButton btnClose;
		public GTextField lblFlyTips;
		public GImage imgPg;
		public GTextField lblPg;
		public GButton btnConfirm;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033egkqjdnut";

		public static UIAdFlyClusterAskFrame CreateInstance()
		{
			return (UIAdFlyClusterAskFrame)UIPackage.CreateObject("Lobby", "AdFlyClusterAskFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.btnClose = (GButton)GetChild("btnClose");
			this.lblFlyTips = (GTextField)GetChild("lblFlyTips");
			this.imgPg = (GImage)GetChild("imgPg");
			this.lblPg = (GTextField)GetChild("lblPg");
			this.btnConfirm = (GButton)GetChild("btnConfirm");
		}
	}
}
