/*
 * Positions a guide pop-up and fills its tips label. ShowTips moves the pop-up and sets the text
 * of its UIGuideContext child, while SetDirection picks a page of the direction controller from
 * the guide id. The two calls are independent, so a caller sets position, text and direction
 * separately.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UIGuidePopCom : GComponent
    {
        public Controller ctrlDirection;
        public UIGuideContext lblTips;
        public Transition tlFadeIn;
        public Transition tlFadeOut;
        public const string URL = "ui://q9n2033ewr4pnl1";

        public static UIGuidePopCom CreateInstance()
        {
            return (UIGuidePopCom)UIPackage.CreateObject("Lobby", "GuidePopCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlDirection = GetController("ctrlDirection");
            lblTips = (UIGuideContext)GetChild("lblTips");
            tlFadeIn = GetTransition("tlFadeIn");
            tlFadeOut = GetTransition("tlFadeOut");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// x and y are passed to SetXY, so they are in the parent's coordinate space.
        /// </summary>
        public void ShowTips(float x, float y, string tips)
        {
            SetXY(x, y);
            lblTips.text = tips;
        }

        /// <summary>
        /// Example: CLK_EXPEND_FIRM selects page 5 and CLK_INCOME page 1; any id without a case
        /// keeps index 0, the same page as CLK_TRAINNIG_BTN and TIP_ACV_BTN.
        /// </summary>
        public void SetDirection(GUIDE_ID id)
        {
            int index = 0;
            switch (id)
            {
                case GUIDE_ID.CLK_INCOME:
                case GUIDE_ID.CLK_UNLOCK_SEC:
                    index = 1;
                    break;
                case GUIDE_ID.CLK_TRAINNIG_BTN:
                case GUIDE_ID.TIP_ACV_BTN:
                    index = 0;
                    break;
                case GUIDE_ID.CLK_IPO_BTN:
                    index = 4;
                    break;
                case GUIDE_ID.CLK_SEC_LV_UP:
                case GUIDE_ID.CLK_TRAINING:
                    index = 2;
                    break;
                case GUIDE_ID.CLK_EXPEND_FIRM:
                    index = 5;
                    break;
            }
            ctrlDirection.selectedIndex = index;
        }
    }
}
