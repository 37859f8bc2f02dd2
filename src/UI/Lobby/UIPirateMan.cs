/*
 * Typed view of the Lobby PirateMan component, exposing its hat image once the base has built the
 * component from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateMan : GComponent
	{
		public GImage imgHat;

		public const string URL = "ui://q9n2033exemodo16";

		public static UIPirateMan CreateInstance()
		{
			return (UIPirateMan)UIPackage.CreateObject("Lobby", "PirateMan");
		}

		public UIPirateMan()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			imgHat = (GImage)this.GetChild("imgHat");
		}
	}
}
