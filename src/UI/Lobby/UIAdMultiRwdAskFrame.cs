using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Typed view of the AdMultiRwdAskFrame dialog, binding a close button, an ad-watch button and
	/// a coin text field by name during XML construction.
	/// </summary>
	public class UIAdMultiRwdAskFrame : GComponent
	{
		public GButton btnClose;
		public UIBtnViewAdBig btnWatchAd;
		public GTextField lblCoin;
		public const string URL = "ui://q9n2033eikjgnkj";

		public static UIAdMultiRwdAskFrame CreateInstance()
		{
			return (UIAdMultiRwdAskFrame)UIPackage.CreateObject("Lobby", "AdMultiRwdAskFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.btnClose = (GButton)GetChild("btnClose");
			this.btnWatchAd = (UIBtnViewAdBig)GetChild("btnWatchAd");
			this.lblCoin = (GTextField)GetChild("lblCoin");
		}
	}
}
