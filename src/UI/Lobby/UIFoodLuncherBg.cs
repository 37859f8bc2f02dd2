using FairyGUI;
using UnityEngine;

namespace UI.Lobby{
    public partial class UIFoodLuncherBg : FairyGUI.GComponent{
        /// <summary>
        /// Defines component's URL.
        /// </summary>
        public const string URL = "ui://q9n2033efp4vdnwy";

        /// <summary>
        /// Bound by name in ConstructFromXML. They stay null until the package XML has been
        /// constructed.
        /// </summary>
        public FairyGUI.Controller ctrl;
        public FairyGUI.GLoader imgToucher;
        
        /// <summary>
        /// This method should be called before you use anything in this file.
        /// </summary>
        public static UIFoodLuncherBg CreateInstance(){
            // The cast throws when the package item is built as another type.
            return (UIFoodLuncherBg) UIPackage.CreateObject("Lobby", "FoodLuncherBg");
        }
        public UIFoodLuncherBg() : base(){}
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml){
            base.ConstructFromXML(xml);
            ctrl = GetController("ctrl");
            imgToucher = (FairyGUI.GLoader) GetChild("imgToucher");
        }
    }
}
