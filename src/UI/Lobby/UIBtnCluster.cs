/*
 * Button wrapper for the Lobby BtnCluster item. It binds an availability controller, a progress
 * image and label, a red tip component and a bounce-out transition, and it holds no logic of its
 * own, so their state is set from outside.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBtnCluster : GButton
    {
        public Controller ctrlAvaiable;
        public GImage imgPg;
        public GTextField lblPg;
        public UIRedTipsCom comTips;
        public Transition tlBounceOut;
        public const string URL = "ui://q9n2033egkqjdnv7";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlAvaiable = base.GetController("ctrlAvaiable");
            this.imgPg = (GImage)base.GetChild("imgPg");
            this.lblPg = (GTextField)base.GetChild("lblPg");
            this.comTips = (UIRedTipsCom)base.GetChild("comTips");
            this.tlBounceOut = base.GetTransition("tlBounceOut");
        }

        public static UIBtnCluster CreateInstance()
        {
            // Creates the button through the Lobby package; the cast throws if the item is not
            // built as this class.
            return (UIBtnCluster)UIPackage.CreateObject("Lobby", "BtnCluster");
        }
    }
}
