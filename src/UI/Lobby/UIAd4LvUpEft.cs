/*
 * Typed view of the Lobby package's Ad4LvUpEft effect, with the lblLvUp2 text field and the
 * tianshiFX transition bound by name during XML construction.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAd4LvUpEft : GComponent
	{
		public GTextField lblLvUp2;
		public Transition tianshiFX;
		public const string URL = "ui://q9n2033etdbmdnsi";

		public static UIAd4LvUpEft CreateInstance()
		{
			return (UIAd4LvUpEft)UIPackage.CreateObject("Lobby", "Ad4LvUpEft");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.lblLvUp2 = (GTextField)GetChild("lblLvUp2");
			this.tianshiFX = GetTransition("tianshiFX");
		}
	}
}
