using UnityEngine;
using FairyGUI;

namespace UI.Lobby{
    public partial class UIGrowthLockCom : FairyGUI.GComponent{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033ebyzfdnnj";

        /// <summary>
        /// The brief shows the name and either the price or the reputation condition. tlOpen plays
        /// on unlock, and the lock is hidden when it ends.
        /// </summary>
        public UIGrowthLockBriefCom comBrief;
        public FairyGUI.Transition tlOpen;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIGrowthLockCom CreateInstance(){
            return (UIGrowthLockCom) UIPackage.CreateObject("Lobby", "GrowthLockCom");
        }
        public UIGrowthLockCom() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            comBrief = (UIGrowthLockBriefCom) GetChild("comBrief");
            tlOpen = GetTransition("tlOpen");
        }
    }
}
