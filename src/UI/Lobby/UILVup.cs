/*
 * Wraps the LVup package component and exposes its tlFadeUp transition for callers to play.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UILVup : GComponent {
		public Transition tlFadeUp;
		public const string URL = "ui://q9n2033ehnu6dnr9";

		public static UILVup CreateInstance() {
			return (UILVup)UIPackage.CreateObject("Lobby", "LVup");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.tlFadeUp = GetTransition("tlFadeUp");
		}
	}
}
