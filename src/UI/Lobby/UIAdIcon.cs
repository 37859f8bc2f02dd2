using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	/// <summary>
	/// Small ad marker component that binds its video image and its idle transition by name; it
	/// does not start the transition itself.
	/// </summary>
	public class UIAdIcon : GComponent
	{
		public GImage imgVideo;
		public Transition tlVideoIdle;
		public const string URL = "ui://q9n2033er2t3do0s";

		public static UIAdIcon CreateInstance()
		{
			return (UIAdIcon)UIPackage.CreateObject("Lobby", "AdIcon");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.imgVideo = (GImage)GetChild("imgVideo");
			this.tlVideoIdle = GetTransition("tlVideoIdle");
		}
	}
}
