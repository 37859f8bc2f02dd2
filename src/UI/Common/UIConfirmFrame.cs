/*
 * Binds the Common package's ConfirmFrame item, exposing only its content text and a single
 * confirm button as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Common
{
    public class UIConfirmFrame : GComponent
    {
        public GTextField txtContent;
        public GButton btnConfirm;
        public const string URL = "ui://qkml7bqkcs1yb";

        public static UIConfirmFrame CreateInstance()
        {
            return (UIConfirmFrame)UIPackage.CreateObject("Common", "ConfirmFrame");
        }

        public UIConfirmFrame()
        {
        }

        /// <summary>
        /// Base construction must come first, since GetChild finds nothing until the children are
        /// built.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            txtContent = (GTextField)GetChild("txtContent");
            btnConfirm = (GButton)GetChild("btnConfirm");
        }
    }
}
