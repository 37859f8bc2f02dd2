/*
 * Binds the list child of the DegEaseD popup component. It has no other fields or logic.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UIDegEaseD_popup : GComponent {

		public GList list;
		public const string URL = "ui://q9n2033eqafhdnuj";

		public static UIDegEaseD_popup CreateInstance() {
			return (UIDegEaseD_popup)UIPackage.CreateObject("Lobby", "DegEaseD_popup");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			list = (GList)GetChild("list");
		}
	}
}
