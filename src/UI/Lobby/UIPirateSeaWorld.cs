/*
 * Typed view of the Lobby PirateSeaWorld scene, binding its four fish launcher children by name.
 * The partial code in UIPirateSeaWorld_Code gives each launcher a fish type and runs the per-frame
 * simulation.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateSeaWorld : GComponent
	{
		public UIFishLuncher posFish0;
		public UIFishLuncher posFish1;
		public UIFishLuncher posFish2;
		public UIFishLuncher posFish3;

		public const string URL = "ui://q9n2033exemodo1k";

		public static UIPirateSeaWorld CreateInstance()
		{
			return (UIPirateSeaWorld)UIPackage.CreateObject("Lobby", "PirateSeaWorld");
		}

		public UIPirateSeaWorld()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			posFish0 = (UIFishLuncher)this.GetChild("posFish0");
			posFish1 = (UIFishLuncher)this.GetChild("posFish1");
			posFish2 = (UIFishLuncher)this.GetChild("posFish2");
			posFish3 = (UIFishLuncher)this.GetChild("posFish3");
		}
	}
}
