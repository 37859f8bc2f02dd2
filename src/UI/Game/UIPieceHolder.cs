/*
 * Binds the Game package's PieceHolder item, exposing an inner holder component and three
 * transitions for fading in, fading out and flying in.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.Game
{
    public class UIPieceHolder : GComponent
    {
        public GComponent holder;
        public Transition anmFadeIn;
        public Transition anmFadeOut;
        public Transition anmFlyIn;
        public const string URL = "ui://36y9pv8tv3mqi";

        public static UIPieceHolder CreateInstance()
        {
            return (UIPieceHolder)UIPackage.CreateObject("Game", "PieceHolder");
        }

        public UIPieceHolder()
        {
        }

        /// <summary>
        /// Each transition field is null if the item has no transition by that name.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            holder = (GComponent)GetChild("holder");
            anmFadeIn = GetTransition("anmFadeIn");
            anmFadeOut = GetTransition("anmFadeOut");
            anmFlyIn = GetTransition("anmFlyIn");
        }
    }
}
