/*
 * Shows the first n coin blocks, starting with none on construction. Single blocks are revealed as
 * coin or diamond as the boat is loaded.
 */
using UnityEngine;

namespace UI.Lobby
{
    public partial class UIPirateTreasureBlock
    {
        /* 重载 构造 */
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            UpdateCnt(0);
        }

        /* 重载 析够 */
        public override void Dispose()
        {
            base.Dispose();
        }

        /* 最大装载数量 */
        private const int MAX_LOAD_CNT = 14;

        public void UpdateCnt(int cnt)
        {
            // 初始是不可见的
            for (int i = 0; i < MAX_LOAD_CNT; i++)
            {
                // For example, cnt 3 shows block0 to block2 and hides block3 to block13; cnt 0
                // hides all blocks.
                GetChild("block" + i).visible = i < cnt;
            }
        }

        /* 添加一个 合理次数的 金币方块 */
        public void AppendBlock(int idx, bool isDiamond)
        {
            // Indices of 14 or more are ignored, so overfilling the boat shows no extra block.
            if (idx >= MAX_LOAD_CNT)
            {
                // 已经超出
                return;
            }

            var objBlock = GetChild("block" + idx) as UICoinBlock;
            objBlock.visible = true;
            // Controller page 1 is chosen for a diamond and page 0 for a coin.
            objBlock.ctrlState.selectedIndex = isDiamond ? 1 : 0;
        }
    }
}
