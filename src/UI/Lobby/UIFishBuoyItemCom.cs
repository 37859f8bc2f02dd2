/*
 * Keeps a buoy count for the lobby fishing screen and shows it on the lblCnt label as "X" followed
 * by the number; the most recently built instance is reachable through the static inst until it is
 * disposed.
 */
namespace UI.Lobby
{
	using System.Numerics;
	using UnityEngine;
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFishBuoyItemCom : GComponent
	{
		public static UIFishBuoyItemCom inst { get; private set; }

		public int cntBuoy { get; private set; }

		public GTextField lblCnt;
		public const string URL = "ui://q9n2033er2t3do0r";

		public static UIFishBuoyItemCom CreateInstance()
		{
			return (UIFishBuoyItemCom)UIPackage.CreateObject("Lobby", "FishBuoyItemCom");
		}

		public UIFishBuoyItemCom()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			lblCnt = (GTextField)GetChild("lblCnt");
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			inst = this;
			// Starts at 5, but the label is only refreshed on the first AppendBuoy or UseBuoyOnce
			// call.
			cntBuoy = 5;
		}
		
		public override void Dispose()
		{
			inst = null;
			base.Dispose();
		}

		public void AppendBuoy(int cnt)
		{
			cntBuoy += cnt;
			updateCnt();
		}

		public void UseBuoyOnce()
		{
			// The count never goes below zero; at zero the label is still refreshed.
			if (cntBuoy > 0)
			{
				cntBuoy -= 1;
			}

			updateCnt();
		}

		private void updateCnt()
		{
			lblCnt.text = "X" + cntBuoy;
		}
	}
}
