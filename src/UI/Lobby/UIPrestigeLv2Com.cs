/*
 * Level-two prestige badge, binding its background image and fade transitions by name. It
 * implements IPrestige: FadeIn plays tlFadeIn, and FadeOut2Dispose plays tlFadeOut with Dispose as
 * the completion callback, so the badge removes itself once faded.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPrestigeLv2Com : GComponent, IPrestige
	{
		public GImage imgBg;
		public Transition tlFadeOut;
		public Transition tlFadeIn;

		public const string URL = "ui://q9n2033eqafhdnsz";

		public static UIPrestigeLv2Com CreateInstance()
		{
			return (UIPrestigeLv2Com)UIPackage.CreateObject("Lobby", "PrestigeLv2Com");
		}

		public UIPrestigeLv2Com()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			imgBg = (GImage)this.GetChild("imgBg");
			tlFadeOut = this.GetTransition("tlFadeOut");
			tlFadeIn = this.GetTransition("tlFadeIn");
		}

		public void FadeIn()
		{
			tlFadeIn.Play();
		}

		/// <summary>
		/// The old badge fades out and is then disposed, while its replacement fades in.
		/// </summary>
		public void FadeOut2Dispose()
		{
			tlFadeOut.Play(Dispose);
		}
	}
}
