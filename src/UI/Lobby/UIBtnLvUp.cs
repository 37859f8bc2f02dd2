/*
 * Level-up button that also serves as a guide target. It reports its guide anchor, a fixed guide
 * id and a highlight rectangle in global coordinates. SetEnable ties whether it can be clicked to
 * a looping shine transition.
 */
namespace UI.Lobby
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UIBtnLvUp : GButton, IGuideTgt
    {
        public Controller ctrlType;
        public GGraph gpGuideArea;
        public GGraph gpGuidePos;
        public GTextField lblFitCnt;
        public Transition tlShing;
        public const string URL = "ui://q9n2033epftq98";

        public static UIBtnLvUp CreateInstance()
        {
            return (UIBtnLvUp)UIPackage.CreateObject("Lobby", "BtnLvUp");
        }

        public override void  ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.ctrlType = base.GetController("ctrlType");
            this.gpGuideArea = (GGraph)base.GetChild("gpGuideArea");
            this.gpGuidePos = (GGraph)base.GetChild("gpGuidePos");
            this.lblFitCnt = (GTextField)base.GetChild("lblFitCnt");
            this.tlShing = base.GetTransition("tlShing");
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
                return GUIDE_ID.CLK_SEC_LV_UP;
            }
        }

        public Rect rectKnockout
        {
            get
            {
                // gpGuideArea's position is in this button's space, so LocalToGlobal on the button
                // turns the area into global coordinates.
                return this.LocalToGlobal(new Rect(gpGuideArea.xy, gpGuideArea.size));
            }
        }

        public void SetEnable(bool enable)
        {
            // Disabling also stops tlShing; enabling starts an endless loop unless one is already
            // running, so repeated calls don't restart it.
            this.enabled = enable;

            if(enable)
            {
                if (!this.tlShing.playing)
                {
                    this.tlShing.Play(-1);
                }
            }
            else
            {
                this.tlShing.Stop();
            }
        }

        #endregion

    }
}
