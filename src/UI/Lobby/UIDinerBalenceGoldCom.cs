/*
 * Binds the diner balance gold component and its single balance transition from the Lobby package.
 * It has no other logic.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	public class UIDinerBalenceGoldCom : GComponent
    {

		public Transition tlBalence;
		public const string URL = "ui://q9n2033efp4vdnwx";

		public static UIDinerBalenceGoldCom CreateInstance()
		{
			return (UIDinerBalenceGoldCom)UIPackage.CreateObject("Lobby", "DinerBalenceGoldCom");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			tlBalence = GetTransition("tlBalence");
		}
	}
}
