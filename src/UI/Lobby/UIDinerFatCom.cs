/*
 * Binds the diner fat display: a fat controller and fade-out, fade-in and idle transitions. The
 * owning code chooses which one plays.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	public class UIDinerFatCom : GComponent
    {

		public Controller ctrlFat;
		public Transition tlFadeOut;
		public Transition tlFadeIn;
		public Transition tlIdle;
		public const string URL = "ui://q9n2033efp4vdnwv";

		public static UIDinerFatCom CreateInstance()
		{
			return (UIDinerFatCom)UIPackage.CreateObject("Lobby", "DinerFatCom");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			ctrlFat = GetController("ctrlFat");
			tlFadeOut = GetTransition("tlFadeOut");
			tlFadeIn = GetTransition("tlFadeIn");
			tlIdle = GetTransition("tlIdle");
		}
	}
}
