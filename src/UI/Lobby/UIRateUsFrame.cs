/*
 * Binds the rating window's close button, five star items and rate button by child name when
 * FairyGUI builds the component, so code outside can light stars and react to the buttons.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Content of RATE_US: five stars to pick a score and the rate button.
    /// </summary>
    public partial class UIRateUsFrame : GComponent
    {
        public GButton btnClose;
        public UIRateUsStar star1;
        public UIRateUsStar star2;
        public UIRateUsStar star3;
        public UIRateUsStar star4;
        public UIRateUsStar star5;
        public GButton btnRate;

        public const string URL = "ui://q9n2033erate01";

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            btnClose = (GButton)GetChild("btnClose");
            // The stars are five separate fields rather than an array, and each is a UIRateUsStar
            // whose ctrlState page 0 is off and 1 is on.
            star1 = (UIRateUsStar)GetChild("star1");
            star2 = (UIRateUsStar)GetChild("star2");
            star3 = (UIRateUsStar)GetChild("star3");
            star4 = (UIRateUsStar)GetChild("star4");
            star5 = (UIRateUsStar)GetChild("star5");
            btnRate = (GButton)GetChild("btnRate");
        }
    }
}
