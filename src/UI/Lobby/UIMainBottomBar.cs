/*
 * Binds the main bottom bar: a state controller, five UIBtnMainBottom buttons (setting, achieve,
 * teach, extend and reset) and the tlFadeIn and tlFadeUp transitions. It holds no logic. Each
 * child is looked up by name after the base builds the tree, so renaming a child in the package
 * breaks the lookup.
 */
using FairyGUI;
using System.Numerics;
using UnityEngine;

namespace UI.Lobby {
	public class UIMainBottomBar : GComponent {
		public Controller ctrlState;
		public UIBtnMainBottom btnSetting;
		public UIBtnMainBottom btnAchieve;
		public UIBtnMainBottom btnTeach;
		public UIBtnMainBottom btnExtend;
		public UIBtnMainBottom btnReset;
		public Transition tlFadeIn;
		public Transition tlFadeUp;
		public const string URL = "ui://q9n2033eiq6gh5";

		public static UIMainBottomBar CreateInstance() {
			return (UIMainBottomBar)UIPackage.CreateObject("Lobby", "MainBottomBar");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlState = GetController("ctrlState");
			this.btnSetting = (UIBtnMainBottom)GetChild("btnSetting");
			this.btnAchieve = (UIBtnMainBottom)GetChild("btnAchieve");
			this.btnTeach = (UIBtnMainBottom)GetChild("btnTeach");
			this.btnExtend = (UIBtnMainBottom)GetChild("btnExtend");
			this.btnReset = (UIBtnMainBottom)GetChild("btnReset");
			this.tlFadeIn = GetTransition("tlFadeIn");
			this.tlFadeUp = GetTransition("tlFadeUp");
		}
	}
}
