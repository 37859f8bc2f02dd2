/*
 * Binds the income fly-out effect used in the growth view: a text label for the amount and the
 * transition that animates it. It has no logic of its own.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UICollectEffectInGrowth : GComponent
    {

        public GTextField lblIncomeFly;
        public Transition tlIncomeFlyout;
        public const string URL = "ui://q9n2033egd4ednqi";

        public static UICollectEffectInGrowth CreateInstance()
        {
            return (UICollectEffectInGrowth)UIPackage.CreateObject("Lobby", "CollectEffectInGrowth");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            lblIncomeFly = (GTextField)GetChild("lblIncomeFly");
            tlIncomeFlyout = GetTransition("tlIncomeFlyout");
        }
    }
}
