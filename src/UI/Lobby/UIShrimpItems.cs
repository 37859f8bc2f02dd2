/*
 * Wraps the Lobby ShrimpItems component. It caches the ctrlCnt controller and seven UIShrimpItem
 * children named item1 to item7. Each child is cast to UIShrimpItem, so it must have been created
 * as that class or the cast throws.
 */
using UnityEngine;

/// <summary>
/// FairyGUISuporterWgt ShrimpItems
/// </summary>
namespace UI.Lobby
{
	public class UIShrimpItems : FairyGUI.GComponent
    {
        public FairyGUI.Controller ctrlCnt;
        public UIShrimpItem item7;
        public UIShrimpItem item6;
        public UIShrimpItem item5;
        public UIShrimpItem item4;
        public UIShrimpItem item3;
        public UIShrimpItem item2;
        public UIShrimpItem item1;
        public const string URL = "ui://q9n2033eqoh5dnz4";

        public static UIShrimpItems CreateInstance()
        {
            return (UIShrimpItems)FairyGUI.UIPackage.CreateObject("Lobby", "ShrimpItems");
        }

        public UIShrimpItems()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlCnt = this.GetController("ctrlCnt");
            // The fields are filled from item7 down to item1. The order has no effect, since each
            // lookup is by name.
            item7 = (UIShrimpItem)this.GetChild("item7");
            item6 = (UIShrimpItem)this.GetChild("item6");
            item5 = (UIShrimpItem)this.GetChild("item5");
            item4 = (UIShrimpItem)this.GetChild("item4");
            item3 = (UIShrimpItem)this.GetChild("item3");
            item2 = (UIShrimpItem)this.GetChild("item2");
            item1 = (UIShrimpItem)this.GetChild("item1");
        }
    }
}
