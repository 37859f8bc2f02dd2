/*
 * Wraps the Game package's NativeBanner component. After FairyGUI builds it from XML, its adCanvs
 * graph child is kept in a public field.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt NativeBanner
/// </summary>
namespace UI.Game
{
	public class UINativeBanner : FairyGUI.GComponent
    {
        public FairyGUI.GGraph adCanvs;
        public const string URL = "ui://36y9pv8tprqh23";

        public static UINativeBanner CreateInstance()
        {
            return (UINativeBanner)FairyGUI.UIPackage.CreateObject("Game", "NativeBanner");
        }

        public UINativeBanner()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // If adCanvs is absent the field stays null; if it is not a GGraph the cast throws.
            adCanvs = (FairyGUI.GGraph)this.GetChild("adCanvs");
        }
    }
}
