/*
 * Wraps the Game package's LightFrame component. It caches the imgLight image and the tLight
 * transition so other code can play the transition without a name lookup each time.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt LightFrame
/// </summary>
namespace UI.Game
{
	public class UILightFrame : FairyGUI.GComponent
    {
        public FairyGUI.GImage imgLight;
        public FairyGUI.Transition tLight;
        public const string URL = "ui://36y9pv8tlxj82q";

        public static UILightFrame CreateInstance()
        {
            return (UILightFrame)FairyGUI.UIPackage.CreateObject("Game", "LightFrame");
        }

        public UILightFrame()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            imgLight = (FairyGUI.GImage)this.GetChild("imgLight");
            tLight = this.GetTransition("tLight");
        }
    }
}
