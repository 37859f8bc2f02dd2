/*
 * Binds the Game package's PlayRectFrame item, exposing its two controllers ctrlType and ctrlPage
 * and its border image as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPlayRectFrame : GComponent
    {
        public Controller ctrlType;
        public Controller ctrlPage;
        public GImage imgBorder;
        public const string URL = "ui://36y9pv8tu68o18";

        public static UIPlayRectFrame CreateInstance()
        {
            return (UIPlayRectFrame)UIPackage.CreateObject("Game", "PlayRectFrame");
        }

        public UIPlayRectFrame()
        {
        }

        /// <summary>
        /// GetController, like GetChild, yields null when the item has nothing by that name.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlType = GetController("ctrlType");
            ctrlPage = GetController("ctrlPage");
            imgBorder = (GImage)GetChild("imgBorder");
        }
    }
}
