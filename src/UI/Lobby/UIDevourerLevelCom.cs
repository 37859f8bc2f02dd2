/*
 * Shows one Devourer's level text, a progress fill from AchieveUtil.FetchNextRatio and a stage
 * fill derived from aLv. InitInfo stores the instance and draws it. Level-up and unlock messages
 * redraw it only when the message id matches that instance.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
	public class UIDevourerLevelCom : GComponent
    {
		public GImage comPg;
		public GImage imgStage;
		public GTextField lblLv;
		public const string URL = "ui://q9n2033eiq6gfy";
        /// <summary>
        /// Null until InitInfo is called; RefreshLvInfo and OnLevelUp do nothing while it is null.
        /// </summary>
        private Devourer _inst;

		public static UIDevourerLevelCom CreateInstance()
		{
			return (UIDevourerLevelCom)UIPackage.CreateObject("Lobby", "DevourerLevelCom");
		}
		
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			comPg = (GImage)GetChild("comPg");
			imgStage = (GImage)GetChild("imgStage");
			lblLv = (GTextField)GetChild("lblLv");
		}

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Message.AddListener(MsgType.LOBBY_DEVOURER_LV_UP, OnLevelUp);
            Message.AddListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnLevelUp);
        }

        public override void Dispose()
        {
            Message.RemoveListener(MsgType.LOBBY_DEVOURER_LV_UP, OnLevelUp);
            Message.RemoveListener(MsgType.LOBBY_DEVOURER_UNLOCK, OnLevelUp);
            base.Dispose();
        }

        public void InitInfo(Devourer inst)
        {
            _inst = inst;
            RefreshLvInfo();
        }

        private void RefreshLvInfo()
        {
            if(_inst == null)
            {
                return;
            }
            lblLv.text = _inst.lv.ToString();
            float nextRatio = AchieveUtil.FetchNextRatio(_inst.id,_inst.lv, _inst.aLv);
            comPg.fillAmount = nextRatio;
            // Fill runs from 0 to 1 over each group of five aLv values. For example, aLv 7 gives
            // 2/4 = 0.5, aLv 9 gives 1, and aLv 10 gives 0.
            imgStage.fillAmount = (_inst.aLv % 5) / 4f;

        }

        private void OnLevelUp(object obj)
        {
            // Both messages carry a boxed int id; other devourers' messages are ignored.
            if(_inst == null || _inst.id != (int)obj)
            {
                return;
            }
            RefreshLvInfo();
        }

    }
}
