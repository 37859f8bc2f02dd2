/*
 * Binds the FeedChallengeRwdFrame component's state controller, output position graph, fat and
 * balance components, close and confirm buttons and count and reward labels to fields while it is
 * built from the Lobby package.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFeedChallengeRwdFrame : GComponent {
		public Controller ctrlState;
		public GGraph gpOutputPos;
		public UIDinerFatCom comFat;
		public UIDinerBalenceGoldCom comBalence;
		public GButton btnClose;
		public GTextField lblCnt;
		public UIBtnViewAdBig btnConfirm;
		public GTextField lblRwdValue;
		public GTextField lblRwdFat;
		public const string URL = "ui://q9n2033efp4vdnwr";

		public static UIFeedChallengeRwdFrame CreateInstance() {
			return (UIFeedChallengeRwdFrame) UIPackage.CreateObject("Lobby", "FeedChallengeRwdFrame");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			// A GGraph bound only for its placement. Nothing in this class reads it.
			gpOutputPos = (GGraph)GetChild("gpOutputPos");
			comFat = (UIDinerFatCom)GetChild("comFat");
			comBalence = (UIDinerBalenceGoldCom)GetChild("comBalence");
			btnClose = (GButton)GetChild("btnClose");
			lblCnt = (GTextField)GetChild("lblCnt");
			// The confirm button is cast to UIBtnViewAdBig, so the package child must be created
			// as that class.
			btnConfirm = (UIBtnViewAdBig)GetChild("btnConfirm");
			lblRwdValue = (GTextField)GetChild("lblRwdValue");
			lblRwdFat = (GTextField)GetChild("lblRwdFat");
		}
	}
}
