/*
 * Shows the brief for a locked item and tracks whether it can be unlocked. UpdateUnlockState greys
 * the component whenever the item cannot be unlocked. It plays tlUnlockTip only when canUnlock
 * changes from false to true.
 */
using UnityEngine;
using FairyGUI;

namespace UI.Lobby{
    public partial class UIGrowthLockBriefCom : FairyGUI.GComponent{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033ebyzfdnnl";

        public FairyGUI.Controller ctrlLockType;
        public FairyGUI.GImage imgUnlockBg;
        public FairyGUI.GTextField lblNameLock;
        public FairyGUI.GTextField lblPriceUnlock;
        public FairyGUI.GTextField lblSceneUnlock;
        public UIAchieveHeadIcon iconHead;
        public FairyGUI.Transition tlUnlockTip;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIGrowthLockBriefCom CreateInstance(){
            return (UIGrowthLockBriefCom) UIPackage.CreateObject("Lobby", "GrowthLockBriefCom");
        }
        public UIGrowthLockBriefCom() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrlLockType = GetController("ctrlLockType");
            imgUnlockBg = (FairyGUI.GImage) GetChild("imgUnlockBg");
            lblNameLock = (FairyGUI.GTextField) GetChild("lblNameLock");
            lblPriceUnlock = (FairyGUI.GTextField) GetChild("lblPriceUnlock");
            lblSceneUnlock = (FairyGUI.GTextField) GetChild("lblSceneUnlock");
            iconHead = (UIAchieveHeadIcon) GetChild("iconHead");
            tlUnlockTip = GetTransition("tlUnlockTip");
        }

        #region Custom
        /// <summary>
        /// Starts false, so the first call with true plays the tip, and repeated true calls play
        /// nothing more.
        /// </summary>
        public bool canUnlock{ get; private set; }
        
        public void UpdateUnlockState(bool unlockable){
            // The grey state is applied on every call, before the change check, so it stays
            // correct even when canUnlock does not change.
            this.grayed = !unlockable;
            if(canUnlock == unlockable){ return;}
            canUnlock = unlockable;
            if(canUnlock){
                tlUnlockTip.Play();
            }
        }
        #endregion
    }
}
