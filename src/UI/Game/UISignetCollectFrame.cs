/*
 * Binds the Game package's SignetCollectFrame item, exposing its graphs, images, the
 * UISignetProgress bar, the signet list, the home and share buttons, three groups and the tFadeOut
 * transition as fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UISignetCollectFrame : GComponent
    {
        public GGraph imgMask;
        public GGraph imgBangs;
        public GGraph imgBG;
        public UISignetProgress pgSignet;
        public GImage imgUnlock;
        public GImage imgSignet;
        public GGroup gContainer;
        public GButton btnHome;
        public GGroup gButton;
        public GGraph imgSignetBG;
        public GList lstSignet;
        public GGroup gSignet;
        public GButton btnShare;
        public Transition tFadeOut;
        public const string URL = "ui://36y9pv8tias42e";

        public static UISignetCollectFrame CreateInstance()
        {
            return (UISignetCollectFrame)UIPackage.CreateObject("Game", "SignetCollectFrame");
        }

        public UISignetCollectFrame()
        {
        }

        /// <summary>
        /// GGroup children such as gContainer and gButton are fetched by name like any other child;
        /// pgSignet's cast needs UISignetProgress registered before this frame is created, or it
        /// throws.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            imgMask = (GGraph)GetChild("imgMask");
            imgBangs = (GGraph)GetChild("imgBangs");
            imgBG = (GGraph)GetChild("imgBG");
            pgSignet = (UISignetProgress)GetChild("pgSignet");
            imgUnlock = (GImage)GetChild("imgUnlock");
            imgSignet = (GImage)GetChild("imgSignet");
            gContainer = (GGroup)GetChild("gContainer");
            btnHome = (GButton)GetChild("btnHome");
            gButton = (GGroup)GetChild("gButton");
            imgSignetBG = (GGraph)GetChild("imgSignetBG");
            lstSignet = (GList)GetChild("lstSignet");
            gSignet = (GGroup)GetChild("gSignet");
            btnShare = (GButton)GetChild("btnShare");
            tFadeOut = GetTransition("tFadeOut");
        }
    }
}
