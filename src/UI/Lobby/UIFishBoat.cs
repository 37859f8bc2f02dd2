/*
 * Holds the boat component's children and transitions and exposes the most recently built instance
 * as the static inst, cleared on Dispose. PlayDown fills the begin and end points of
 * UIFishingLayer.inst's tlDown transition from this boat's position and a height computed from a
 * ratio, then plays it. UIFishingLayer.inst must therefore exist whenever PlayDown is called.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFishBoat : GComponent {
		public GGraph gpPosPush;
		public UIShrimpInBoart comShrimps;
		public GLoader imgToucher;
		public UIFishMan com;
		public GLabel lblDialog;
		public Transition tlIdle;
		public Transition t1;
		public Transition tlDialog;
		public const string URL = "ui://q9n2033eqoh5dnz0";
		public const int MAX_LOAD = 21;
		
		private const int Y_RED_LINE = -332;
		private const int Y_EMPTY = -378;
		private const int DELTA_Y = 46;

		public static UIFishBoat CreateInstance() {
			return (UIFishBoat) UIPackage.CreateObject("Lobby", "FishBoat");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			gpPosPush = (GGraph)GetChild("gpPosPush");
			comShrimps = (UIShrimpInBoart)GetChild("comShrimps");
			imgToucher = (GLoader)GetChild("imgToucher");
			com = (UIFishMan)GetChild("com");
			lblDialog = (GLabel)GetChild("lblDialog");
			tlIdle = GetTransition("tlIdle");
			t1 = GetTransition("t1");
			tlDialog = GetTransition("tlDialog");
		}
		
		public static UIFishBoat inst { get; private set; }
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			inst = this;
		}

		public override void Dispose() {
			inst = null;
			base.Dispose();
		}

		public void PlayDown(float ratio) {
			UIFishingLayer.inst.tlDown.SetValue("lblBeginPos", x, y);
			// The end y is Y_EMPTY + ratio * DELTA_Y. Ratio 0 gives -378, ratio 0.5 gives -355,
			// and ratio 1 gives -332, the Y_RED_LINE value. x is kept unchanged.
			UIFishingLayer.inst.tlDown.SetValue("lblEndPos", x, Y_EMPTY + ratio * DELTA_Y);
			UIFishingLayer.inst.tlDown.Play();
		}
	}
}
