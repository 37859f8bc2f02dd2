/*
 * Wraps the Lobby tianshi component and caches its t0 transition after FairyGUI builds it from
 * XML.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt tianshi
/// </summary>
namespace UI.Lobby
{
	public class UItianshi : FairyGUI.GComponent
    {
        public FairyGUI.Transition t0;
        public const string URL = "ui://q9n2033etdbmdnsm";

        public static UItianshi CreateInstance()
        {
            return (UItianshi)FairyGUI.UIPackage.CreateObject("Lobby", "tianshi");
        }

        public UItianshi()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            t0 = this.GetTransition("t0");
        }
    }
}
