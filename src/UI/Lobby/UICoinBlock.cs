/*
 * Binds the coin block component and its single state controller from the Lobby package. It adds
 * no behaviour beyond that lookup.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.Lobby
{
    public class UICoinBlock : GComponent
    {
        public Controller ctrlState;
        public const string URL = "ui://q9n2033exemodo1g";

        public static UICoinBlock CreateInstance()
        {
            return (UICoinBlock)UIPackage.CreateObject("Lobby", "CoinBlock");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            ctrlState = GetController("ctrlState");
        }
    }
}
