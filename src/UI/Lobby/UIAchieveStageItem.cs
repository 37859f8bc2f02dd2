/*
 * Typed view of one AchieveStageItem entry, with a state controller, a head icon, a devourer level
 * text and a stage level label, each bound by name when FairyGUI builds it from XML.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAchieveStageItem : GComponent
	{
		public Controller ctrlState;
		public UIAchieveHeadIcon iconHead;
		public GTextField lblDevourerLv;
		public UIAchieveLvLbl lblStageLv;
		public const string URL = "ui://q9n2033eh9luiy";

		public static UIAchieveStageItem CreateInstance()
		{
			return (UIAchieveStageItem)UIPackage.CreateObject("Lobby", "AchieveStageItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.ctrlState = GetController("ctrlState");
			this.iconHead = (UIAchieveHeadIcon)GetChild("iconHead");
			this.lblDevourerLv = (GTextField)GetChild("lblDevourerLv");
			this.lblStageLv = (UIAchieveLvLbl)GetChild("lblStageLv");
		}
	}
}
