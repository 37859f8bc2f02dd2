using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Typed view of the AdFlyClusterRwdFrame dialog, binding an output position graph, close and
	/// ad-confirm buttons, and count and reward value texts by name during XML construction.
	/// </summary>
	public class UIAdFlyClusterRwdFrame : GComponent
	{
		public GGraph gpOutputPos;
		public GButton btnClose;
		public GTextField lblCnt;
		public UIBtnViewAdBig btnConfirm;
		public GTextField lblRwdValue;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033egkqjdnv6";

		public static UIAdFlyClusterRwdFrame CreateInstance()
		{
			return (UIAdFlyClusterRwdFrame)UIPackage.CreateObject("Lobby", "AdFlyClusterRwdFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.gpOutputPos = (GGraph)GetChild("gpOutputPos");
			this.btnClose = (GButton)GetChild("btnClose");
			this.lblCnt = (GTextField)GetChild("lblCnt");
			this.btnConfirm = (UIBtnViewAdBig)GetChild("btnConfirm");
			this.lblRwdValue = (GTextField)GetChild("lblRwdValue");
		}
	}
}
