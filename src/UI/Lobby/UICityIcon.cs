/*
 * Binds a city icon with its city controller, lock controller and name loader. UICityExpendBar and
 * UICityItem select its city page.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UICityIcon : GComponent {

		/// <summary>
		/// Its page index is set to the CITY_TYPE value cast to int.
		/// </summary>
		public Controller ctrlCity;
		public Controller ctrlLock;
		public GLoader lblName;
		public const string URL = "ui://q9n2033efp4vdnxg";

		public static UICityIcon CreateInstance() {
			return (UICityIcon)UIPackage.CreateObject("Lobby", "CityIcon");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlCity = GetController("ctrlCity");
			ctrlLock = GetController("ctrlLock");
			lblName = (GLoader)GetChild("lblName");
		}
	}
}
