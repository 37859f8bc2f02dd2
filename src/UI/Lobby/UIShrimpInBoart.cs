using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// The shrimp pile on the fishing boat: one slot per ton, item1 to item21
    /// (UIFishBoat.MAX_LOAD). Each haul copies its looks into the next free slots and has the
    /// skipper comment.
    /// </summary>
    public partial class UIShrimpInBoart : GComponent
    {
        public UIShrimpItem item1;
        public UIShrimpItem item2;
        public UIShrimpItem item3;
        public UIShrimpItem item4;
        public UIShrimpItem item5;
        public UIShrimpItem item6;
        public UIShrimpItem item7;
        public UIShrimpItem item8;
        public UIShrimpItem item9;
        public UIShrimpItem item10;
        public UIShrimpItem item11;
        public UIShrimpItem item12;
        public UIShrimpItem item13;
        public UIShrimpItem item14;
        public UIShrimpItem item15;
        public UIShrimpItem item16;
        public UIShrimpItem item17;
        public UIShrimpItem item18;
        public UIShrimpItem item19;
        public UIShrimpItem item20;
        public UIShrimpItem item21;

        public const string URL = "ui://q9n2033eqoh5dnzb";

        /// <summary>
        /// The most recently built pile; Dispose clears it.
        /// </summary>
        public static UIShrimpInBoart inst { get; private set; }

        /// <summary>
        /// Tons on board, and the number of hauls appended since Init.
        /// </summary>
        public int curCnt { get; private set; }
        public int appendCnt { get; private set; }

        private UIShrimpItem[] _arrItems;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            item1 = (UIShrimpItem)GetChild("item1");
            item2 = (UIShrimpItem)GetChild("item2");
            item3 = (UIShrimpItem)GetChild("item3");
            item4 = (UIShrimpItem)GetChild("item4");
            item5 = (UIShrimpItem)GetChild("item5");
            item6 = (UIShrimpItem)GetChild("item6");
            item7 = (UIShrimpItem)GetChild("item7");
            item8 = (UIShrimpItem)GetChild("item8");
            item9 = (UIShrimpItem)GetChild("item9");
            item10 = (UIShrimpItem)GetChild("item10");
            item11 = (UIShrimpItem)GetChild("item11");
            item12 = (UIShrimpItem)GetChild("item12");
            item13 = (UIShrimpItem)GetChild("item13");
            item14 = (UIShrimpItem)GetChild("item14");
            item15 = (UIShrimpItem)GetChild("item15");
            item16 = (UIShrimpItem)GetChild("item16");
            item17 = (UIShrimpItem)GetChild("item17");
            item18 = (UIShrimpItem)GetChild("item18");
            item19 = (UIShrimpItem)GetChild("item19");
            item20 = (UIShrimpItem)GetChild("item20");
            item21 = (UIShrimpItem)GetChild("item21");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
            // Slot i holds the (i+1)th ton.
            _arrItems = new UIShrimpItem[] { item1, item2, item3, item4, item5, item6, item7,
                item8, item9, item10, item11, item12, item13, item14,
                item15, item16, item17, item18, item19, item20, item21 };
        }

        public override void Dispose()
        {
            inst = null;
            base.Dispose();
        }

        /// <summary>
        /// Empties the pile for a new trip.
        /// </summary>
        public void Init()
        {
            curCnt = 0;
            appendCnt = 0;
            for (int i = 0; i < _arrItems.Length; i++)
            {
                _arrItems[i].visible = false;
            }
        }

        /// <summary>
        /// Loads a haul of cnt tons whose looks are src's item1..itemN (a UIShrimpItems or a
        /// UIShrimpItemsNew). Tons past the last slot count but are not drawn.
        /// </summary>
        public void AppendShrimps(int cnt, GComponent src)
        {
            for (int i = 1; i <= cnt; i++)
            {
                int idx = curCnt + i - 1;
                if (idx < _arrItems.Length)
                {
                    _arrItems[idx].visible = true;
                    _arrItems[idx].Copy(src.GetChild("item" + i) as UIShrimpItem);
                }
            }
            curCnt += cnt;
            appendCnt++;

            UIFishMan.inst.OnFished(cnt);
        }
    }
}
