/*
 * Shows up to seven caught shrimps in the Lobby ShrimpItemsNew component. The static inst gives
 * access to it; it is set at construction and cleared on Dispose. AppendShrimp sets ctrlCnt to the
 * count and copies each source shrimp's page onto item1 onward. Through Copy, this also starts
 * each item's idle and fade-in transitions.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// FairyGUISuporterWgt UIShrimpItemsNew
/// </summary>
namespace UI.Lobby
{
	public class UIShrimpItemsNew : FairyGUI.GComponent
    {
        public FairyGUI.Controller ctrlCnt;
        public UIShrimpItem item7;
        public UIShrimpItem item6;
        public UIShrimpItem item5;
        public UIShrimpItem item4;
        public UIShrimpItem item3;
        public UIShrimpItem item2;
        public UIShrimpItem item1;
        public FairyGUI.Transition tlDrag;
        public const string URL = "ui://q9n2033er2t3do0q";

        public static UIShrimpItemsNew CreateInstance()
        {
            return (UIShrimpItemsNew)FairyGUI.UIPackage.CreateObject("Lobby", "ShrimpItemsNew");
        }

        public UIShrimpItemsNew()
        {
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            ctrlCnt = this.GetController("ctrlCnt");
            item7 = (UIShrimpItem)this.GetChild("item7");
            item6 = (UIShrimpItem)this.GetChild("item6");
            item5 = (UIShrimpItem)this.GetChild("item5");
            item4 = (UIShrimpItem)this.GetChild("item4");
            item3 = (UIShrimpItem)this.GetChild("item3");
            item2 = (UIShrimpItem)this.GetChild("item2");
            item1 = (UIShrimpItem)this.GetChild("item1");
            tlDrag = this.GetTransition("tlDrag");
        }

        /// <summary>
        /// Holds only the most recently constructed instance. Disposing any instance sets it to
        /// null.
        /// </summary>
        public static UIShrimpItemsNew inst { get; private set; }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
        }

        public override void Dispose()
        {
            inst = null;
            base.Dispose();
        }

        public void AppendShrimp(int cntShrimps, UIShrimpItem[] shrimps)
        {
            // The controller page index equals the shrimp count, so 3 shrimps select page 3.
            this.ctrlCnt.selectedIndex = cntShrimps;

            FairyGUI.GObject tmpChild;
            UI.Lobby.UIShrimpItem curItem;
            // Item i takes shrimps[i - 1], so the array must have at least cntShrimps entries. A
            // count of 0 copies nothing, and null entries are ignored by Copy.
            for (int i = 1; i <= cntShrimps; i++)
            {
                tmpChild = this.GetChild( "item" + i);
                // A child that is missing or is not a UIShrimpItem is skipped without error.
                if( tmpChild != null)
                {
                    curItem = tmpChild as UI.Lobby.UIShrimpItem;
                    if( curItem != null)
                    {
                        curItem.Copy( shrimps[i - 1]);
                    }
                }
            }
        }
    }
}
