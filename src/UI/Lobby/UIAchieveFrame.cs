/*
 * Typed wrapper for the Lobby package's AchieveFrame resource. CreateInstance builds it through
 * the package, and ConstructFromXML binds the achievement list, the close button and the nested
 * UIAchieveGlobalCom by child name.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIAchieveFrame : GComponent
    {
        public GList lstAchieve;
        public GButton btnClose;
        public UIAchieveGlobalCom comGlobalAchieve;
        public const string URL = "ui://q9n2033eoqflid";

        public static UIAchieveFrame CreateInstance()
        {
            return (UIAchieveFrame)UIPackage.CreateObject("Lobby", "AchieveFrame");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Must run first, since it creates the children that GetChild looks up. A renamed
            // child yields null, and a child of another type throws on the cast.
            base.ConstructFromXML(xml);

            lstAchieve = (GList)GetChild("lstAchieve");
            btnClose = (GButton)GetChild("btnClose");
            comGlobalAchieve = (UIAchieveGlobalCom)GetChild("comGlobalAchieve");
        }
    }
}
