using UnityEngine;
using FairyGUI.Utils;

namespace UI.Lobby{
    public partial class UIFullGuideFrame : FairyGUI.GComponent{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033ewr4pnl2";

        public FairyGUI.Controller ctrlState;
        public FairyGUI.GLoader imgBg;
        public FairyGUI.GGraph gpMask;

        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIFullGuideFrame CreateInstance(){
            return (UIFullGuideFrame) FairyGUI.UIPackage.CreateObject("Lobby", "FullGuideFrame");
        }
        public UIFullGuideFrame() : base(){}

        /// <summary>
        /// Children are looked up by name. A child missing from the layout leaves its field null.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrlState = GetController("ctrlState");
            imgBg = (FairyGUI.GLoader) GetChild("imgBg");
            gpMask = (FairyGUI.GGraph) GetChild("gpMask");
        }
    }
}
