/*
 * Binds one city firm slot: two controllers, a firm item and two transitions, all taken from the
 * Lobby package. UICityExpendBar sets the controllers and reads itemFirm.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UICityFirmSlot : GComponent {

		/// <summary>
		/// Set by UICityExpendBar: page 1 when the slot's firm id is -1, otherwise page 0.
		/// </summary>
		public Controller ctrlState;
		/// <summary>
		/// Page 1 when the slot holds a firm id above 0; the expend bar treats page 0 as an empty
		/// slot.
		/// </summary>
		public Controller ctrlFirm;
		public UIFirmItem itemFirm;
		public Transition tlSlotIn;
		public Transition t1;
		public const string URL = "ui://q9n2033efp4vdnxh";

		public static UICityFirmSlot CreateInstance() {
			return (UICityFirmSlot)UIPackage.CreateObject("Lobby", "CityFirmSlot");
		}
		
		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			ctrlFirm = GetController("ctrlFirm");
			itemFirm = (UIFirmItem)GetChild("itemFirm");
			tlSlotIn = GetTransition("tlSlotIn");
			t1 = GetTransition("t1");
		}
	}
}
