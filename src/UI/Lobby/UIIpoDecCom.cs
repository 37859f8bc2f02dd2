/*
 * Binds the IpoDecCom component's ctrlState controller and its current-profit and current-value
 * labels to fields; callers fill the labels and choose the state page.
 */
using System.Numerics;
using FairyGUI;

namespace UI.Lobby {
	/*
	 IPO降级信息
	 */
	public class UIIpoDecCom : GComponent {
		public Controller ctrlState;
		public GTextField lblCurProfit;
		public GTextField lblCurValue;
		public const string URL = "ui://q9n2033eqafhdntb";

		public static UIIpoDecCom CreateInstance() {
			return (UIIpoDecCom)UIPackage.CreateObject("Lobby", "IpoDecCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			ctrlState = GetController("ctrlState");
			lblCurProfit = (FairyGUI.GTextField)GetChild("lblCurProfit");
			lblCurValue = (FairyGUI.GTextField)GetChild("lblCurValue");
		}
	}
}
