/*
 * Typed view of the Lobby PirateBoatOpFrame control panel. Once the base has built the component
 * from XML, its buttons, rolling boat image, buoy counter, settings loader and two transitions are
 * fetched by name.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateBoatOpFrame : GComponent
	{
		public UIBtnViewAdNoIcon btnBong;
		public GImage imgBoatRoll;
		public UIBtnViewAdNoIcon btnBack;
		public UIBtnViewAdSml btnVideo;
		public UITntItemCom comBuoyCnt;
		public GLoader gpSetting;
		public Transition tlRoll;
		public Transition tlFadeIn;

		public const string URL = "ui://q9n2033exemodo1e";

		public static UIPirateBoatOpFrame CreateInstance()
		{
			return (UIPirateBoatOpFrame)UIPackage.CreateObject("Lobby", "PirateBoatOpFrame");
		}

		public UIPirateBoatOpFrame()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			btnBong = (UIBtnViewAdNoIcon)this.GetChild("btnBong");
			imgBoatRoll = (GImage)this.GetChild("imgBoatRoll");
			btnBack = (UIBtnViewAdNoIcon)this.GetChild("btnBack");
			// UpdateVideoBtn later sets the visibility of btnVideo from the bomb count held by the
			// UITntItemCom instance.
			btnVideo = (UIBtnViewAdSml)this.GetChild("btnVideo");
			comBuoyCnt = (UITntItemCom)this.GetChild("comBuoyCnt");
			gpSetting = (GLoader)this.GetChild("gpSetting");
			tlRoll = this.GetTransition("tlRoll");
			tlFadeIn = this.GetTransition("tlFadeIn");
		}
	}
}
