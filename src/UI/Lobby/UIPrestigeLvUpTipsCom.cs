/*
 * Typed view of the Lobby PrestigeLvUpTipsCom bubble, binding its idle transition by name.
 * UIPrestigeCom sets its visibility and listens for clicks on it.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
	public partial class UIPrestigeLvUpTipsCom : GComponent
	{
		public Transition tlIdle;

		public const string URL = "ui://q9n2033eqafhdntd";

		public static UIPrestigeLvUpTipsCom CreateInstance()
		{
			return (UIPrestigeLvUpTipsCom)UIPackage.CreateObject("Lobby", "PrestigeLvUpTipsCom");
		}

		public UIPrestigeLvUpTipsCom()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			tlIdle = this.GetTransition("tlIdle");
		}
	}
}
