using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	/// <summary>
	/// Binds the city unlock tips panel: a city controller, a tip label, two UIBtnViewAdNoIcon
	/// buttons, a city image loader, a city name label, and in and out transitions. It attaches no
	/// handlers, so whoever opens it wires the buttons.
	/// </summary>
	public class UICityUnlockTipsFrame : GComponent {
		
		public Controller ctrlCity;
		public GTextField lblTips;
		public UIBtnViewAdNoIcon btnClose;
		public UIBtnViewAdNoIcon btnJoin;
		public GLoader imgCity;
		public GTextField lblCity;
		public Transition cityIn;
		public Transition cityOut;
		public const string URL = "ui://q9n2033eoyvcdnxl";

		public static UICityUnlockTipsFrame CreateInstance() {
			return (UICityUnlockTipsFrame)UIPackage.CreateObject("Lobby", "CityUnlockTipsFrame");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlCity = GetController("ctrlCity");
			lblTips = (GTextField)GetChild("lblTips");
			btnClose = (UIBtnViewAdNoIcon)GetChild("btnClose");
			btnJoin = (UIBtnViewAdNoIcon)GetChild("btnJoin");
			imgCity = (GLoader)GetChild("imgCity");
			lblCity = (GTextField)GetChild("lblCity");
			cityIn = GetTransition("cityIn");
			cityOut = GetTransition("cityOut");
		}
	}
}
