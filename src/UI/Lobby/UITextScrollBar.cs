/*
 * Subclasses FairyGUI's GScrollBar for the Lobby TextScrollBar resource. It caches the bar graph,
 * the arrow1 and arrow2 buttons, and the grip button. GScrollBar itself handles dragging and
 * scrolling, and uses child names of the same kind, so renaming these children affects more than
 * these fields.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt TextScrollBar
/// </summary>
namespace UI.Lobby
{
	public class UITextScrollBar : FairyGUI.GScrollBar
    {
        public FairyGUI.GGraph bar;
        public FairyGUI.GButton arrow1;
        public FairyGUI.GButton arrow2;
        public FairyGUI.GButton grip;
        public const string URL = "ui://q9n2033elm18dnw2";

        public static UITextScrollBar CreateInstance()
        {
            return (UITextScrollBar)FairyGUI.UIPackage.CreateObject("Lobby", "TextScrollBar");
        }

        public UITextScrollBar()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            bar = (FairyGUI.GGraph)this.GetChild("bar");
            arrow1 = (FairyGUI.GButton)this.GetChild("arrow1");
            arrow2 = (FairyGUI.GButton)this.GetChild("arrow2");
            grip = (FairyGUI.GButton)this.GetChild("grip");
        }
    }
}
