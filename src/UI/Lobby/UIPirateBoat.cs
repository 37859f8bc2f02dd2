/*
 * Typed view of the Lobby PirateBoat component. ConstructFromXML resolves its bomb anchor graph,
 * pirate figure, treasure block stack, dialog label and three transitions by child name. The
 * partial code in UIPirateBoat_Code then drives these fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateBoat : GComponent
	{
		public GGraph gpPosBomb;
		public UIPirateMan comPirate;
		public UIPirateTreasureBlock comMoneyBlock;
		public GLabel lblDialog;
		public Transition tlIdle;
		public Transition t1;
		public Transition tlDialog;

		public const string URL = "ui://q9n2033exemodo15";

		public static UIPirateBoat CreateInstance()
		{
			return (UIPirateBoat)UIPackage.CreateObject("Lobby", "PirateBoat");
		}

		public UIPirateBoat()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The position of gpPosBomb is the spawn point that UIPirateSeaWorld.DropBomb converts
			// into sea-world coordinates.
			gpPosBomb = (GGraph)this.GetChild("gpPosBomb");
			comPirate = (UIPirateMan)this.GetChild("comPirate");
			comMoneyBlock = (UIPirateTreasureBlock)this.GetChild("comMoneyBlock");
			lblDialog = (GLabel)this.GetChild("lblDialog");
			tlIdle = this.GetTransition("tlIdle");
			t1 = this.GetTransition("t1");
			tlDialog = this.GetTransition("tlDialog");
		}
	}
}
