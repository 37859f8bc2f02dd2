/*
 * Wraps the Game package's AdaptiveAdFrame component. Once FairyGUI has built it from XML, its
 * adCanvs graph child is kept in a public field.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt AdaptiveAdFrame
/// </summary>
namespace UI.Game
{
	public class UIAdaptiveAdFrame : FairyGUI.GComponent
    {
        public FairyGUI.GGraph adCanvs;
        public const string URL = "ui://36y9pv8tirgo19";

        public static UIAdaptiveAdFrame CreateInstance()
        {
            return (UIAdaptiveAdFrame)FairyGUI.UIPackage.CreateObject("Game", "AdaptiveAdFrame");
        }

        public UIAdaptiveAdFrame()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // A missing child leaves adCanvs null. A child of another type makes this cast throw
            // InvalidCastException.
            adCanvs = (FairyGUI.GGraph)this.GetChild("adCanvs");
        }
    }
}
