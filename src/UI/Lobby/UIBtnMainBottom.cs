/*
 * Bottom-bar button that doubles as a guide target and shows a red tip. Its guide id depends on
 * which ctrlType page is selected, and its highlight rectangle is gpGuideArea converted to global
 * coordinates. UpdateTips switches ctrlTips and the tip's looping transition together.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UIBtnMainBottom : GButton, IGuideTgt
    {
        public Controller ctrlType;
        public Controller ctrlTips;
        public GGraph gpGuideArea;
        public GGraph gpGuidePos;
        public UIRedTipsCom comTips;
        public const string URL = "ui://q9n2033eiq6gh7";

        public static UIBtnMainBottom CreateInstance()
        {
            return (UIBtnMainBottom)UIPackage.CreateObject("Lobby", "BtnMainBottom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlType = base.GetController("ctrlType");
            this.ctrlTips = base.GetController("ctrlTips");
            this.gpGuideArea = (GGraph)base.GetChild("gpGuideArea");
            this.gpGuidePos = (GGraph)base.GetChild("gpGuidePos");
            this.comTips = (UIRedTipsCom)base.GetChild("comTips");
        }

        #region IGuideTgt

        public GObject objGuidePos
        {
            get
            {
                return this.gpGuidePos;
            }
        }

        public GUIDE_ID guideType
        {
            get
            {
                // Maps ctrlType pages to guide ids: pages 2, 1 and 4 each have one, and any other
                // page, such as 0 or 3, yields NONE.
                if (ctrlType.selectedIndex == 2) return GUIDE_ID.CLK_TRAINNIG_BTN;
                if (ctrlType.selectedIndex == 1) return GUIDE_ID.TIP_ACV_BTN;
                if (ctrlType.selectedIndex == 4) return GUIDE_ID.CLK_IPO_BTN;
                return GUIDE_ID.NONE;
            }
        }

        public Rect rectKnockout
        {
            get
            {
                // Converts the area from this button's local space to global coordinates.
                return this.LocalToGlobal(new Rect(gpGuideArea.xy, gpGuideArea.size));
            }
        }

        public void UpdateTips(bool show)
        {
            if (show)
            {
                // Page 1 shows the tip and loops its transition endlessly; page 0 hides it and
                // stops the loop.
                ctrlTips.selectedIndex = 1;
                if (!this.comTips.tlTips.playing)
                {
                    this.comTips.tlTips.Play(-1);
                }
            }
            else
            {
                ctrlTips.selectedIndex = 0;
                this.comTips.tlTips.Stop();
            }
        }

        #endregion
    }
}
