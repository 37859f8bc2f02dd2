/*
 * Binds the Game package's PreviewCom item, exposing its background image and the GLoader
 * imgPreview as typed fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPreviewCom : GComponent
    {
        public GImage imgBg;
        public GLoader imgPreview;
        public const string URL = "ui://36y9pv8tnbjl7k";

        public static UIPreviewCom CreateInstance()
        {
            return (UIPreviewCom)UIPackage.CreateObject("Game", "PreviewCom");
        }

        public UIPreviewCom()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgBg = (GImage)GetChild("imgBg");
            imgPreview = (GLoader)GetChild("imgPreview");
        }
    }
}
