/*
 * Binds the Game package's SignetProgress item as a GProgressBar subclass, so it keeps the base
 * progress behaviour and adds a typed field for its barBG graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UISignetProgress : GProgressBar
    {
        public GGraph barBG;
        public const string URL = "ui://36y9pv8tias42f";

        public static UISignetProgress CreateInstance()
        {
            return (UISignetProgress)UIPackage.CreateObject("Game", "SignetProgress");
        }

        public UISignetProgress()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            barBG = (GGraph)GetChild("barBG");
        }
    }
}
