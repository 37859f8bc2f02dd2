/*
 * Binds the IPOReputationRunEft component's state controller, its coin, delta and total-profit
 * labels, and its tlFly2Bottom and tlRun transitions to fields. The class holds no logic, so
 * callers set the texts and play the transitions.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using LitJson;

namespace UI.Lobby {
	public class UIIPOReputationRunEft : GComponent {
		public Controller ctrlState;
		public GTextField lblCoin;
		public GTextField lblDelta;
		public GTextField lblAllProfit;
		public Transition tlFly2Bottom;
		public Transition tlRun;
		public const string URL = "ui://q9n2033eqafhdnt8";

		public static UIIPOReputationRunEft CreateInstance() {
			return (UIIPOReputationRunEft)UIPackage.CreateObject("Lobby", "IPOReputationRunEft");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.ctrlState = GetController("ctrlState");
			this.lblCoin = (GTextField)GetChild("lblCoin");
			this.lblDelta = (GTextField)GetChild("lblDelta");
			this.lblAllProfit = (GTextField)GetChild("lblAllProfit");
			this.tlFly2Bottom = GetTransition("tlFly2Bottom");
			this.tlRun = GetTransition("tlRun");
		}


	}
}
