/*
 * Wraps the IPOSaleEft package component and exposes its t0 transition so callers can play the
 * sale effect.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIIPOSaleEft : GComponent {
		public Transition t0;
		public const string URL = "ui://q9n2033erpahdnur";

		public static UIIPOSaleEft CreateInstance() {
			return (UIIPOSaleEft)UIPackage.CreateObject("Lobby", "IPOSaleEft");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.t0 = GetTransition("t0");
		}
	}
}
