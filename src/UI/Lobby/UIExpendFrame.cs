/*
 * Binds the ExpendFrame component's diamond display, close, ad and diamond-cost buttons, city
 * expend bar and firm list to typed fields while FairyGUI builds it from the Lobby package.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIExpendFrame : GComponent {
		public UIDiamondCom comDiamond;
		public GButton btnClose;
		public UIAd2DiamondCom btnAd2Diamond;
		public UIBtnCostDiamond btnExpend;
		public UICityExpendBar barCityExpend;
		public GList lstFirms;
		public const string URL = "ui://q9n2033efp4vdnxd";

		public static UIExpendFrame CreateInstance() {
			// The cast requires the package item to be created as this class.
			return (UIExpendFrame) UIPackage.CreateObject("Lobby", "ExpendFrame");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			comDiamond = (UIDiamondCom)GetChild("comDiamond");
			btnClose = (GButton)GetChild("btnClose");
			btnAd2Diamond = (UIAd2DiamondCom)GetChild("btnAd2Diamond");
			btnExpend = (UIBtnCostDiamond)GetChild("btnExpend");
			barCityExpend = (UICityExpendBar)GetChild("barCityExpend");
			// Only the list itself is bound here. Its items are not fetched by this class.
			lstFirms = (GList)GetChild("lstFirms");
		}
	}
}
