/*
 * Typed view of the Lobby PrestigeCom badge holder, which implements IWrapperItem. It binds the
 * centre marker, multiplier text, level-up bubble and three transitions by name after base XML
 * construction.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPrestigeCom : GComponent, IWrapperItem
	{
		public GGraph gpPos;
		public GTextField lblMulti;
		public UIPrestigeLvUpTipsCom comLvUpTips;
		public Transition tlFadeIn;
		public Transition tlLvUp;
		public Transition tlChange;

		public const string URL = "ui://q9n2033eq658dnp7";

		public static UIPrestigeCom CreateInstance()
		{
			return (UIPrestigeCom)UIPackage.CreateObject("Lobby", "PrestigeCom");
		}

		public UIPrestigeCom()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// gpPos marks the point that fetchCenterPos converts to global coordinates.
			gpPos = (GGraph)this.GetChild("gpPos");
			lblMulti = (GTextField)this.GetChild("lblMulti");
			comLvUpTips = (UIPrestigeLvUpTipsCom)this.GetChild("comLvUpTips");
			tlFadeIn = this.GetTransition("tlFadeIn");
			tlLvUp = this.GetTransition("tlLvUp");
			tlChange = this.GetTransition("tlChange");
		}
	}
}
