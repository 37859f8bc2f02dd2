/*
 * Shows a timed hint when a devourer is a few levels away from its next achievement. TryTipPop
 * compares the instance level with the level the next achievement requires. Only gaps of 10, 5, 3,
 * 2 and 1 show the popup: it picks the matching controller page, fills the effect text and icon,
 * fades in and schedules a hide after DUR_SEC seconds. OnDelayHide plays the fade-out and clears
 * visible when it completes.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
	public class UIAchievePgPop : GComponent
	{
		public Controller ctrlState;
		public UIAchieveHeadIcon iconScene;
		public GTextField lblEffect;
		public Transition tlFadeIn;
		public Transition tlFadeOut;
		public const string URL = "ui://q9n2033eq658dnoc";

		public static UIAchievePgPop CreateInstance()
		{
			return (UIAchievePgPop)UIPackage.CreateObject("Lobby", "AchievePgPop");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.ctrlState = GetController("ctrlState");
			this.iconScene = (UIAchieveHeadIcon)GetChild("iconScene");
			this.lblEffect = (GTextField)GetChild("lblEffect");
			this.tlFadeIn = GetTransition("tlFadeIn");
			this.tlFadeOut = GetTransition("tlFadeOut");
		}

		private const float DUR_SEC = 5f;

		public void TryTipPop(Devourer inst, bool isAchieveUp = false)
		{
			// 当前达成已经达到等级上限
			AchieveInfo curGo = AchieveInfoSet.FetchAchieveInfo(inst.id, inst.aLv + 1);
			// There is no next achievement to hint at, so nothing is shown.
			if(curGo == null)
			{
				return;
			}

			// If the achievement was just reached while the hint is still up, the hint fades out
			// rather than being refreshed.
			if(isAchieveUp && visible)
			{
				OnDelayHide(null);
				return;
			}

			// Example: the next achievement needs level 20 and the instance is at 17, so dis is 3
			// and page 2 is chosen; a gap of 4 reaches default and leaves the popup untouched.
			int dis = curGo.sLv - inst.lv;
			switch(dis)
			{
			case 10:
				{
					// 差10课
					ctrlState.selectedIndex = 0;
				}
				break;
			case 5:
				{
					// 差 5课
					ctrlState.selectedIndex = 1;
				}
				break;
			case 3:
				{
					// 差3课
					ctrlState.selectedIndex = 2;
				}
				break;
			case 2:
				{
					// 差2课
					ctrlState.selectedIndex = 3;
				}
				break;
			case 1:
				{
					// 差1课
					ctrlState.selectedIndex = 4;
				}
				break;
			default:
				return;
			}

			visible = true;
			lblEffect.text = AchieveUtil.FetchEftDec(curGo, false);
			iconScene.ctrlType.selectedIndex = inst.id;

			tlFadeIn.Play();

			// Removing the old timer first restarts the five-second countdown instead of adding a
			// second hide timer.
			Timers.inst.Remove(OnDelayHide);
			Timers.inst.Add(DUR_SEC, 1, OnDelayHide);
		}

		private void OnDelayHide(object param)
		{
			tlFadeOut.Play(() => { visible = false; });
		}
	}
}
