/*
 * Shows the global achievement summary: the current level, overall progress, the requirement and
 * effect of the next level, and a row of heads switched between locked and unlocked pages.
 * ConstructFromXML binds the child widgets. ConstructFromResource then fetches the id list once
 * and calls RefreshInfo, which fills the labels from GameModel and AchieveInfoSet and drives the
 * head list through OnHeadRender. RefreshInfo sets _nextSLvReq, the threshold OnHeadRender
 * compares each head's level against, before numItems triggers rendering.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIAchieveGlobalCom : GComponent
    {
        public GTextField lblTgt;
        public GTextField lblEffect;
        public UIAchieveLvLbl lblCurLv;
        public GList lstHead;
        public GTextField lblPg;
        public const string URL = "ui://q9n2033eoqfliq";

        public static UIAchieveGlobalCom CreateInstance()
        {
            return (UIAchieveGlobalCom)UIPackage.CreateObject("Lobby", "AchieveGlobalCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblTgt = (GTextField)GetChild("lblTgt");
            lblEffect = (GTextField)GetChild("lblEffect");
            lblCurLv = (UIAchieveLvLbl)GetChild("lblCurLv");
            lstHead = (GList)GetChild("lstHead");
            lblPg = (GTextField)GetChild("lblPg");
        }

        /// <summary>
        /// Level each head must reach to show page 0 of ctrlLock. It stays 0 on a fresh instance
        /// when no next-level entry exists.
        /// </summary>
        private int _nextSLvReq;
        /// <summary>
        /// Captured once at construction. It supplies both the head count and each head's ctrlType
        /// page.
        /// </summary>
        private IList<int> _lstSId;
        public override void ConstructFromResource()
        {
            // After the base call the child fields from ConstructFromXML are assigned, so
            // RefreshInfo can use them. _lstSId has to be fetched before RefreshInfo, which reads
            // its Count.
            base.ConstructFromResource();

            _lstSId = DevourerInfoSet.FetchIdLst();
            RefreshInfo();
        }

        public override void Dispose()
        {
            // Drops the id list reference before the base disposal tears down the children.
            _lstSId = null;

            base.Dispose();
        }

        private void RefreshInfo()
        {
            int lv = GameModel.instHack.globalAchieveLv;
            lblCurLv.text = lv.ToString();
            // Shows the value from FetchAllAchieveLv over TOTAL_CNT; 12 and 40 would read 12/40.
            lblPg.text = StringUtil.Format("{0}/{1}", GameModel.instHack.FetchAllAchieveLv(), AchieveInfoSet.TOTAL_CNT);
            // Looks up the entry one level above the current one. At level 3 it fetches level 4,
            // whose sLv becomes both the displayed target and the lock threshold.
            AchieveInfo info = AchieveInfoSet.FetchAchieveInfo(AchieveInfoSet.GLOBAL_ACHIEVE_ID, lv + 1);
            // With no entry for the next level, both labels are cleared and _nextSLvReq keeps its
            // previous value.
            if (info == null)
            {
                lblTgt.text = "";
                lblEffect.text = "";
            }
            else
            {
                _nextSLvReq = info.sLv;
                lblTgt.text = string.Format(GameText.TIPS_67, _nextSLvReq);
                lblEffect.text = AchieveUtil.FetchEftDec(info, true);
            }
            
            // The renderer is assigned before numItems, because setting numItems renders each item
            // through it.
            lstHead.itemRenderer = OnHeadRender;
            lstHead.numItems = _lstSId.Count;
        }

        private void OnHeadRender(int index, GObject item)
        {
            // Converted with as, so the list's item resource has to produce UIAchieveHeadItem for
            // wrapper to be non-null.
            UIAchieveHeadItem wrapper = item as UIAchieveHeadItem;
            // The id itself is used as the controller page index, so every fetched id must match a
            // page defined in ctrlType.
            wrapper.comHead.ctrlType.selectedIndex = _lstSId[index];
            Devourer dev = GameModel.instHack.FetchDevourer(_lstSId[index]);
            // Page 1 when the devourer does not exist or is below the requirement, page 0
            // otherwise. With a requirement of 5, level 4 gives 1 and level 5 gives 0.
            wrapper.comHead.ctrlLock.selectedIndex = dev == null || dev.lv < _nextSLvReq ? 1 : 0;
        }
    }
}
