/*
 * Typed view of the Lobby PirateTreasureBlock stack, binding the fourteen coin blocks block0 to
 * block13 by name after XML construction. UpdateCnt and AppendBlock reach these blocks only by the
 * name "block" plus an index from 0 to 13. Those names must therefore stay in step with
 * MAX_LOAD_CNT.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPirateTreasureBlock : GComponent
	{
		public UICoinBlock block13;
		public UICoinBlock block12;
		public UICoinBlock block11;
		public UICoinBlock block10;
		public UICoinBlock block9;
		public UICoinBlock block8;
		public UICoinBlock block7;
		public UICoinBlock block6;
		public UICoinBlock block5;
		public UICoinBlock block4;
		public UICoinBlock block3;
		public UICoinBlock block2;
		public UICoinBlock block1;
		public UICoinBlock block0;

		public const string URL = "ui://q9n2033exemodo1h";

		public static UIPirateTreasureBlock CreateInstance()
		{
			return (UIPirateTreasureBlock)UIPackage.CreateObject("Lobby", "PirateTreasureBlock");
		}

		public UIPirateTreasureBlock()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Fields are filled in descending order; only the pairing of name and field matters,
			// not the order.
			block13 = (UICoinBlock)this.GetChild("block13");
			block12 = (UICoinBlock)this.GetChild("block12");
			block11 = (UICoinBlock)this.GetChild("block11");
			block10 = (UICoinBlock)this.GetChild("block10");
			block9 = (UICoinBlock)this.GetChild("block9");
			block8 = (UICoinBlock)this.GetChild("block8");
			block7 = (UICoinBlock)this.GetChild("block7");
			block6 = (UICoinBlock)this.GetChild("block6");
			block5 = (UICoinBlock)this.GetChild("block5");
			block4 = (UICoinBlock)this.GetChild("block4");
			block3 = (UICoinBlock)this.GetChild("block3");
			block2 = (UICoinBlock)this.GetChild("block2");
			block1 = (UICoinBlock)this.GetChild("block1");
			block0 = (UICoinBlock)this.GetChild("block0");
		}
	}
}
