/*
 * Animates one cast of the net. Fishing plays the cast; 1.3 seconds later OnDelayDrag picks a
 * random catch, shows that many shrimp items and plays the drag. When the drag ends, the count and
 * the shrimp container are handed to UIShrimpInBoart.AppendShrimps. ctrlState moves from 1 to 2
 * across these steps.
 */
namespace UI.Lobby
{
	using System;
	using System.Collections.Generic;
	using System.Numerics;
	using UnityEngine;
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFishingNet : GComponent
	{
		public Controller ctrlState;
		public UIShrimpItems comShrimps;
		public Transition tlFishing;
		public Transition tlDrag;
		public const string URL = "ui://q9n2033eqoh5dnz3";

		public static UIFishingNet CreateInstance()
		{
			return (UIFishingNet)UIPackage.CreateObject("Lobby", "FishingNet");
		}

		public UIFishingNet()
		{
		}

		private int _cnt;

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			ctrlState = GetController("ctrlState");
			comShrimps = (UIShrimpItems)GetChild("comShrimps");
			tlFishing = GetTransition("tlFishing");
			tlDrag = GetTransition("tlDrag");
		}

        public override void Dispose()
        {
			Timers.inst.Remove(OnDelayDrag);
			base.Dispose();
        }

        public void Fishing()
		{
			ctrlState.selectedIndex = 1;

			tlFishing.invalidateBatchingEveryFrame = true;
			tlFishing.Play();

			Timers.inst.Add(1.3f, 1, OnDelayDrag);

		}

		private void OnDelayDrag(object param)
		{
			ctrlState.selectedIndex = 2;

			// Unity's integer Range excludes the upper bound, so the catch is 1 to 7 shrimps. The
			// controller index matches the count, and children item1 to itemN are randomised.
			_cnt = UnityEngine.Random.Range(1, 8);
			comShrimps.ctrlCnt.selectedIndex = _cnt;
			for(int i= 1; i <= _cnt; i++)
			{
				(comShrimps.GetChild("item" + i) as UIShrimpItem).Random();
			}

			tlDrag.invalidateBatchingEveryFrame = true;
			tlDrag.Play(OnDragEnd);
		}

		private void OnDragEnd()
		{
			PushShrimps();
		}

		private void PushShrimps()
		{
			UIShrimpInBoart.inst.AppendShrimps(_cnt, comShrimps);
		}
	}
}
