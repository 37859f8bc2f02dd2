/*
 * Typed wrapper for the AchieveHeadItem list entry. It only binds its nested UIAchieveHeadIcon as
 * comHead, so list renderers can reach the icon's controllers.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIAchieveHeadItem : GComponent
    {
        public UIAchieveHeadIcon comHead;
        public const string URL = "ui://q9n2033eh9luiw";

        public static UIAchieveHeadItem CreateInstance()
        {
            return (UIAchieveHeadItem)UIPackage.CreateObject("Lobby", "AchieveHeadItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            comHead = (UIAchieveHeadIcon)GetChild("comHead");
        }
    }
}
