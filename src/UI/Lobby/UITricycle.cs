/*
 * Wraps the Lobby Tricycle component and caches its lajiche_move transition after XML
 * construction, so callers can play it directly.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt Tricycle
/// </summary>
namespace UI.Lobby
{
	public class UITricycle : FairyGUI.GComponent
    {
        public FairyGUI.Transition lajiche_move;
        public const string URL = "ui://q9n2033et7bynlj";

        public static UITricycle CreateInstance()
        {
            return (UITricycle)FairyGUI.UIPackage.CreateObject("Lobby", "Tricycle");
        }

        public UITricycle()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            lajiche_move = this.GetTransition("lajiche_move");
        }
    }
}
