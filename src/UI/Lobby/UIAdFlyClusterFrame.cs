using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Typed view of the AdFlyClusterFrame screen. It binds two controllers, a lobby-back loader, a
	/// background image and tip, countdown and time-left texts. It also binds four transitions:
	/// countdown, last five, background fade-in and exit. All are looked up by name when the
	/// component is built from XML; the class itself drives none of them.
	/// </summary>
	public class UIAdFlyClusterFrame : GComponent
	{
		public Controller ctrlState;
		public Controller ctrlCoutoutScreen;
		public GLoader imgLobbyBack;
		public GImage imgBG;
		public GTextField tlTips;
		public GTextField lblCountDown;
		public GTextField lblTimeLeft;
		public Transition tlCountDown;
		public Transition tlLast5;
		public Transition tlBgFadeIn;
		public Transition tlOut;
		/// <summary>
		/// FairyGUI resource address of this component.
		/// </summary>
		public const string URL = "ui://q9n2033eqafhdnue";

		public static UIAdFlyClusterFrame CreateInstance()
		{
			return (UIAdFlyClusterFrame)UIPackage.CreateObject("Lobby", "AdFlyClusterFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.ctrlState = GetController("ctrlState");
			this.ctrlCoutoutScreen = GetController("ctrlCoutoutScreen");
			this.imgLobbyBack = (GLoader)GetChild("imgLobbyBack");
			this.imgBG = (GImage)GetChild("imgBG");
			this.tlTips = (GTextField)GetChild("tlTips");
			this.lblCountDown = (GTextField)GetChild("lblCountDown");
			this.lblTimeLeft = (GTextField)GetChild("lblTimeLeft");
			// Transitions are fetched by name from the component and are not played here.
			this.tlCountDown = GetTransition("tlCountDown");
			this.tlLast5 = GetTransition("tlLast5");
			this.tlBgFadeIn = GetTransition("tlBgFadeIn");
			this.tlOut = GetTransition("tlOut");
		}
	}
}
