/*
 * Label for achievement level numbers; beyond the base label it only adds a typed handle on its
 * ctrlState controller, bound by name when built from XML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAchieveLvLbl : GLabel
	{
		public Controller ctrlState;
		public const string URL = "ui://q9n2033eoqflin";

		public static UIAchieveLvLbl CreateInstance()
		{
			return (UIAchieveLvLbl)UIPackage.CreateObject("Lobby", "AchieveLvLbl");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.ctrlState = GetController("ctrlState");
		}
	}
}
