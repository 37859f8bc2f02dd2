/*
 * Typed wrapper for the AchieveHeadIcon resource that exposes its two controllers.
 * UIAchieveGlobalCom sets ctrlType to a head's id and ctrlLock to 1 for heads below the level
 * requirement.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIAchieveHeadIcon : GComponent
    {
        public Controller ctrlType;
        public Controller ctrlLock;
        public const string URL = "ui://q9n2033eoqfliv";

        public static UIAchieveHeadIcon CreateInstance()
        {
            return (UIAchieveHeadIcon)UIPackage.CreateObject("Lobby", "AchieveHeadIcon");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlType = GetController("ctrlType");
            ctrlLock = GetController("ctrlLock");
        }
    }
}
