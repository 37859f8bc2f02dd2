/*
 * Wraps the Light package component and exposes its t0 transition; callers play it, and the class
 * adds nothing else.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby {
	public class UILight : GComponent {
		public Transition t0;
		public const string URL = "ui://q9n2033egdxadnyd";

		public static UILight CreateInstance() {
			return (UILight)UIPackage.CreateObject("Lobby", "Light");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.t0 = GetTransition("t0");
		}
	}
}
