using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Ad icon with one transition, t0; both are bound by name from the Lobby package.
	/// </summary>
	public class UIDraggerAdCom : GComponent
	{

		public UIAdIcon imgVideo;
		public Transition t0;
		public const string URL = "ui://q9n2033epy1mkdo29";

		public static UIDraggerAdCom CreateInstance()
		{
			return (UIDraggerAdCom)UIPackage.CreateObject("Lobby", "DraggerAdCom");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			imgVideo = (UIAdIcon)GetChild("imgVideo");
			t0 = GetTransition("t0");
		}
    }
}
