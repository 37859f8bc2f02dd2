/*
 * Wraps the OpenUpEftCom package component and exposes its tlOpen transition so callers can play
 * the open effect.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIOpenUpEftCom : GComponent {
		public Transition tlOpen;
		public const string URL = "ui://q9n2033efbz1dnqt";

		public static UIOpenUpEftCom CreateInstance() {
			return (UIOpenUpEftCom)UIPackage.CreateObject("Lobby", "OpenUpEftCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.tlOpen = GetTransition("tlOpen");
		}
	}
}
