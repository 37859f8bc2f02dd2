/*
 * Binds the FeedChallengeFrame component's state and cutout controllers, background loader and
 * image, six UIFoodLuncher children split into background and foreground sets, diner item, tip and
 * timer labels and four transitions to fields while FairyGUI builds it from the Lobby package. All
 * lookups are by name, so each name here must match a child, controller or transition in the
 * package.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
	public class UIFeedChallengeFrame : GComponent {
		public Controller ctrlState;
		public Controller ctrlCoutoutScreen;
		public GLoader imgLobbyBack;
		/// <summary>
		/// The luncher fields are declared in the order 0, 2, 1, but each is bound by its own name,
		/// so declaration order does not decide which child a field holds.
		/// </summary>
		public UIFoodLuncher comLuncherBg0;
		public UIFoodLuncher comLuncherBg2;
		public UIFoodLuncher comLuncherBg1;
		public GImage imgBG;
		/// <summary>
		/// tlTips and tlDecTips are text fields fetched with GetChild, even though the tl prefix
		/// elsewhere marks transitions.
		/// </summary>
		public GTextField tlTips;
		public GTextField lblCountDown;
		public GTextField lblTimeLeft;
		public UIFoodLuncher comLuncher0;
		public UIFoodLuncher comLuncher2;
		public UIFoodLuncher comLuncher1;
		public UIDinerItem comDiner;
		public GTextField tlDecTips;
		public Transition tlCountDown;
		public Transition tlLast5;
		public Transition tlBgFadeIn;
		public Transition tlOut;
		public const string URL = "ui://q9n2033efp4vdnwb";

		public static UIFeedChallengeFrame CreateInstance() {
			return (UIFeedChallengeFrame) UIPackage.CreateObject("Lobby", "FeedChallengeFrame");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			
			ctrlState = GetController("ctrlState");
			ctrlCoutoutScreen = GetController("ctrlCoutoutScreen");
			imgLobbyBack = (GLoader)GetChild("imgLobbyBack");
			comLuncherBg0 = (UIFoodLuncher)GetChild("comLuncherBg0");
			comLuncherBg2 = (UIFoodLuncher)GetChild("comLuncherBg2");
			comLuncherBg1 = (UIFoodLuncher)GetChild("comLuncherBg1");
			imgBG = (GImage)GetChild("imgBG");
			tlTips = (GTextField)GetChild("tlTips");
			lblCountDown = (GTextField)GetChild("lblCountDown");
			lblTimeLeft = (GTextField)GetChild("lblTimeLeft");
			comLuncher0 = (UIFoodLuncher)GetChild("comLuncher0");
			comLuncher2 = (UIFoodLuncher)GetChild("comLuncher2");
			comLuncher1 = (UIFoodLuncher)GetChild("comLuncher1");
			comDiner = (UIDinerItem)GetChild("comDiner");
			tlDecTips = (GTextField)GetChild("tlDecTips");
			// GetTransition looks a transition up by name and leaves the field null when the
			// package has none by that name.
			tlCountDown = GetTransition("tlCountDown");
			tlLast5 = GetTransition("tlLast5");
			tlBgFadeIn = GetTransition("tlBgFadeIn");
			tlOut = GetTransition("tlOut");
		}
	}
}
