/*
 * Binds the city map frame: five UICityItem entries and a close button. Each entry picks its own
 * city from its ctrlType page, so this frame sets no city data itself.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UICityMapFrame : GComponent {

		public UICityItem itemCity1;
		public UICityItem itemCity2;
		public UICityItem itemCity4;
		public UICityItem itemCity3;
		public UICityItem itemCity5;
		public GButton btnClose;
		public const string URL = "ui://q9n2033efp4vdnx9";

		public static UICityMapFrame CreateInstance() {
			return (UICityMapFrame)UIPackage.CreateObject("Lobby", "CityMapFrame");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			itemCity1 = (UICityItem)GetChild("itemCity1");
			itemCity2 = (UICityItem)GetChild("itemCity2");
			itemCity4 = (UICityItem)GetChild("itemCity4");
			itemCity3 = (UICityItem)GetChild("itemCity3");
			itemCity5 = (UICityItem)GetChild("itemCity5");
			btnClose = (GButton)GetChild("btnClose");
		}
	}
}
