/*
 * Drives the fisherman's speech bubble by writing UIFishBoat's lblDialog and playing its tlDialog
 * transition. A counter advanced by GrowthManager's calleeSecTicker triggers a random line once it
 * passes 5. Catches, empty hauls and the end of a round choose specific lines and reset or push
 * back that counter. Line choice depends on how much room is left below UIFishBoat.MAX_LOAD, given
 * UIShrimpInBoart's current count.
 */
namespace UI.Lobby
{
	using System;
	using System.Numerics;
	using UnityEngine;
	using FairyGUI;
	using FairyGUI.Utils;

	public class UIFishMan : GComponent
	{
		public static UIFishMan inst { get; private set; }

		/// <summary>
		/// Plain lines; the first two are only eligible while UIShrimpInBoart.appendCnt is below 2.
		/// </summary>
		private static readonly string[] ARR_NORMAL = new string[]{"听说皮皮虾行情不错多搞多挣",
																   "皮皮虾泛滥闭眼睛捞都有收获",
																   "安全生产[br]严禁超载",
																   "一网下去满满七吨",
																   "来都来了总不能空手回去",
																   "捕的越多赚得越多",
																   "三分天注定七分靠打拼" };

		/// <summary>
		/// Each {0} receives the remaining capacity; the bracket tags are rich-text color and size
		/// markup.
		/// </summary>
		private static readonly string[] ARR_FINAL = new string[]{"年轻人别怂 再来[color=#FF0000][size=28]{0}吨[/size][/color]满载而归",
																  "找大师算过这网下去准是[color=#FF0000][size=28]{0}吨[/size][/color]",
																  "饿死胆小的！下网再搞[color=#FF0000][size=28]{0}吨[/size][/color]",
																  "再来[color=#FF0000][size=28]{0}吨[/size][/color]大奖就是咱的拉！" };

		private static readonly string[] ARR_FISHED = new string[]{"屏住呼吸不要动[br]这网足有[color=#0000FF][size=28]{0}吨[/size][/color]重",
																   "闭眼就是一吨虾[br]再接再厉一定发",
																   "稳稳当当[color=#0000FF][size=28]{0}吨[/size][/color]虾[br]安安全全早归家",
																   "满满[color=#0000FF][size=28]七吨[/size][/color]真厉害[br]钻石钞票我都爱"
	    };

		/// <summary>
		/// Index 1 is shown on a win, index 0 otherwise.
		/// </summary>
		private static readonly string[] ARR_END = new string[]{"[color=#ff0000]哎呀~不好超载侧漏啦[/color][br][/br]霉得霉得~呼叫无人机",
																"[color=#0000ff]真是个人才！[br][/br]归航领奖！[/color]"
	    };

		private static readonly string[] ARR_FAIL = new string[]{"时机很重要[br]虾饵被吃光前收网",
																 "这个技术还得练啊!",
																 "空空如也",
																 "谁都有失手的时候 继续努力"
	    };

		public GImage imgHat;
		public GImage imgHand;
		public Transition tlVictory;
		public const string URL = "ui://q9n2033er2t3dnzv";
		private int _lastDialogTick;

		public static UIFishMan CreateInstance()
		{
			return (UIFishMan)UIPackage.CreateObject("Lobby", "FishMan");
		}

		public UIFishMan()
		{
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			imgHat = (GImage)GetChild("imgHat");
			imgHand = (GImage)GetChild("imgHand");
			tlVictory = GetTransition("tlVictory");
		}
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			inst = this;

			GrowthManager.calleeSecTicker += OnSecTicker;
			// Starting at 3 makes the first random line appear on the third tick, when the counter
			// reaches 6.
			_lastDialogTick = 3;
		}
		
		public override void Dispose()
		{
			inst = null;
			GrowthManager.calleeSecTicker -= OnSecTicker;

			base.Dispose();
		}

		private void OnSecTicker()
        {
			_lastDialogTick++;
			if(_lastDialogTick > 5)
            {
				RandomDialog();
            }
        }

		public void OnEnd(bool isWin)
        {
			// Setting -10 holds off the next random line for 16 ticks, so the end message stays
			// up.
			_lastDialogTick = -10;

			if (isWin)
			{
				UIFishBoat.inst.lblDialog.text = ARR_END[1];
			}
			else
			{
				UIFishBoat.inst.lblDialog.text = ARR_END[0];
			}
			UIFishBoat.inst.tlDialog.Play();
		}

		public void OnEmpty()
		{
			UIFishBoat.inst.lblDialog.text = ARR_FAIL[UnityEngine.Random.Range(0, ARR_FAIL.Length)];
			UIFishBoat.inst.tlDialog.Play();
		}

		public void OnFished(int deltaCnt)
        {
			_lastDialogTick = 0;
			// When 7 or fewer spaces are left, the capacity reminder takes priority over the catch
			// message.
			if((UIFishBoat.MAX_LOAD - UIShrimpInBoart.inst.curCnt) <= 7)
            {
				RandomDialog();
				return;
            }
			// A catch of 0 to 1 uses a line without a number. Catches of 2 to 4 and 5 to 6 use
			// formatted lines with the count, and 7 or more uses a fixed line.
			if(deltaCnt < 2)
            {
				UIFishBoat.inst.lblDialog.text = ARR_FISHED[1];
            }
			else if(deltaCnt < 5)
            {
				UIFishBoat.inst.lblDialog.text = StringUtil.Format(ARR_FISHED[2], deltaCnt);
            }
			else if (deltaCnt < 7)
			{
				UIFishBoat.inst.lblDialog.text = StringUtil.Format(ARR_FISHED[0], deltaCnt);
            }
			else
            {
				UIFishBoat.inst.lblDialog.text = ARR_FISHED[3];
			}
			UIFishBoat.inst.tlDialog.Play();
        }

		private void RandomDialog()
        {
			var leftCnt = UIFishBoat.MAX_LOAD - UIShrimpInBoart.inst.curCnt;
			if (leftCnt <= 7)
			{
				UIFishBoat.inst.lblDialog.text = StringUtil.Format(ARR_FINAL[UnityEngine.Random.Range(0, ARR_FINAL.Length)], leftCnt);
			}
			else if (UIShrimpInBoart.inst.appendCnt < 2)
			{
				UIFishBoat.inst.lblDialog.text = ARR_NORMAL[UnityEngine.Random.Range(0, ARR_NORMAL.Length)];
			}
			else
			{
				// Starting at index 2 skips the first two plain lines once appendCnt reaches 2.
				UIFishBoat.inst.lblDialog.text = ARR_NORMAL[UnityEngine.Random.Range(2, ARR_NORMAL.Length)];
			}
			
			UIFishBoat.inst.tlDialog.Play();
			_lastDialogTick = 0;
		}
	}
}
