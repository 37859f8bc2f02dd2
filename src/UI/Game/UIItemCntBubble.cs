/*
 * Wraps the Game package's ItemCntBubble as a FairyGUI GLabel, so it keeps the label's title and
 * icon handling. It also caches an imgBg image child after XML construction.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt ItemCntBubble
/// </summary>
namespace UI.Game
{
	public class UIItemCntBubble : FairyGUI.GLabel
    {
        public FairyGUI.GImage imgBg;
        public const string URL = "ui://36y9pv8tdcgr7h";

        public static UIItemCntBubble CreateInstance()
        {
            return (UIItemCntBubble)FairyGUI.UIPackage.CreateObject("Game", "ItemCntBubble");
        }

        public UIItemCntBubble()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            imgBg = (FairyGUI.GImage)this.GetChild("imgBg");
        }
    }
}
