using FairyGUI;
using FairyGUI.Utils;

namespace UI.Lobby
{
    /// <summary>
    /// Shrimps caught in the trap, one per ton: item1 to item7, drawn with item1 on top. The trap
    /// rolls their looks when it drops and shows the first N as its count climbs.
    /// </summary>
    public partial class UIShrimpInTrapCom : GComponent
    {
        public UIShrimpItem item7;
        public UIShrimpItem item6;
        public UIShrimpItem item5;
        public UIShrimpItem item4;
        public UIShrimpItem item3;
        public UIShrimpItem item2;
        public UIShrimpItem item1;

        public const string URL = "ui://q9n2033er2t3do0h";

        /// <summary>
        /// The most recently built trap content; Dispose clears it.
        /// </summary>
        public static UIShrimpInTrapCom inst { get; private set; }

        /// <summary>
        /// item1..item7 in count order, so arrShrimps[i] is the (i+1)th shrimp.
        /// </summary>
        public UIShrimpItem[] arrShrimps { get; private set; }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            item7 = (UIShrimpItem)GetChild("item7");
            item6 = (UIShrimpItem)GetChild("item6");
            item5 = (UIShrimpItem)GetChild("item5");
            item4 = (UIShrimpItem)GetChild("item4");
            item3 = (UIShrimpItem)GetChild("item3");
            item2 = (UIShrimpItem)GetChild("item2");
            item1 = (UIShrimpItem)GetChild("item1");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            inst = this;
            arrShrimps = new UIShrimpItem[] { item1, item2, item3, item4, item5, item6, item7 };
        }

        public override void Dispose()
        {
            inst = null;
            base.Dispose();
        }

        /// <summary>
        /// Gives every shrimp a new weighted-random look.
        /// </summary>
        public void RandomOutLook()
        {
            for (int i = 0; i < arrShrimps.Length; i++)
            {
                arrShrimps[i].Random();
            }
        }

        /// <summary>
        /// Shows the first cnt shrimps and hides the rest; 0 shows none.
        /// </summary>
        public void UpdateCnt(int cnt)
        {
            for (int i = 0; i < arrShrimps.Length; i++)
            {
                arrShrimps[i].visible = i < cnt;
            }
        }
    }
}
