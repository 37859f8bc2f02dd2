/*
 * Binds the PictureScreenProbe component from the Lobby package. After the base class builds it
 * from XML, its text field and graph children are looked up by name and cast to typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPictureScreenProbe : GComponent
	{
		public GTextField lblDebug;
		public GGraph gpBottomProbe;

		public const string URL = "ui://q9n2033ehiuocm";

		public static UIPictureScreenProbe CreateInstance()
		{
			return (UIPictureScreenProbe)UIPackage.CreateObject("Lobby", "PictureScreenProbe");
		}

		public UIPictureScreenProbe()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			lblDebug = (GTextField)this.GetChild("lblDebug");
			gpBottomProbe = (GGraph)this.GetChild("gpBottomProbe");
		}
	}
}
