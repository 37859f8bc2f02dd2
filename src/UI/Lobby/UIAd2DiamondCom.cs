/*
 * Button from the Lobby package whose only typed child is the lblCoin text field, bound by name
 * when the button is built from XML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAd2DiamondCom : GButton
	{
		public GTextField lblCoin;
		public const string URL = "ui://q9n2033efp4vdnxc";

		public static UIAd2DiamondCom CreateInstance()
		{
			return (UIAd2DiamondCom)UIPackage.CreateObject("Lobby", "Ad2DiamondCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.lblCoin = (GTextField)GetChild("lblCoin");
		}
	}
}
