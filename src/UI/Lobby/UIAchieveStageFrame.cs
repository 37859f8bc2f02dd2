/*
 * Typed view of the Lobby package's AchieveStageFrame. Its selection controller, stage list, close
 * button, title text and selected-effect text are bound by name in ConstructFromXML; the class has
 * no behaviour of its own.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAchieveStageFrame : GComponent
	{
		public Controller ctrlSlt;
		public GList lstStage;
		public GButton btnClose;
		public GTextField lblTitleName;
		public GTextField lblSltEft;
		public const string URL = "ui://q9n2033eh9luix";

		/// <summary>
		/// The cast assumes the package item is registered with this class as its extension type.
		/// </summary>
		public static UIAchieveStageFrame CreateInstance()
		{
			return (UIAchieveStageFrame)UIPackage.CreateObject("Lobby", "AchieveStageFrame");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.ctrlSlt = GetController("ctrlSlt");
			this.lstStage = (GList)GetChild("lstStage");
			this.btnClose = (GButton)GetChild("btnClose");
			this.lblTitleName = (GTextField)GetChild("lblTitleName");
			this.lblSltEft = (GTextField)GetChild("lblSltEft");
		}
	}
}
