/*
 * Binds the IPO variant of the city icon: a city controller and a name loader. It adds no
 * behaviour beyond the child lookup.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UICityIconInIpo : GComponent {

		public Controller ctrlCity;
		public GLoader lblName;
		public const string URL = "ui://q9n2033et0fekdo34";

		public static UICityIconInIpo CreateInstance() {
			return (UICityIconInIpo)UIPackage.CreateObject("Lobby", "CityIconInIpo");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlCity = GetController("ctrlCity");
			lblName = (GLoader)GetChild("lblName");
		}
	}
}
