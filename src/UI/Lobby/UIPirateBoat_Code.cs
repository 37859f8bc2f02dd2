/*
 * Counts the coin blocks the boat has taken on. After each block it reveals the next one in the
 * stack and asks the fishing layer's tlDown transition to move the boat from its current spot to a
 * depth proportional to the load. From the third block on, the video box is shown.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby {
    public partial class UIPirateBoat : GComponent
    {
        /* 最大装载量14个 */
        public const int MAX_LOAD = 14;

        // -332 红线
        // -384 空位
        // 差值 52
        private const int Y_RED_LINE = -332;
        private const int Y_EMPTY = -384;
        private const int DELTA_Y = 52;

        /* 当前装载 次数 */
        private int _curCnt = 0;

        /* 单例 */
        public static UIPirateBoat inst { get; private set; } = null;

        /* 构造 */
        override public void ConstructFromResource()
        {
            base.ConstructFromResource();

            tlIdle.invalidateBatchingEveryFrame = true;
            tlDialog.invalidateBatchingEveryFrame = true;

            inst = this;
        }

        /* 析构 */
        override public void Dispose()
        {
            inst = null;

            base.Dispose();
        }

        /* 添加一个金币 */
        public void AppendCoinBlock(bool isDiamond = false)
        {
            comMoneyBlock.AppendBlock(_curCnt, isDiamond);
            _curCnt++;

            // Example: after the 7th block the ratio is 7/14 = 0.5, so the end y is -384 + 0.5 *
            // 52 = -358. At 14 blocks it reaches -332.
            PlayDown(_curCnt * 1.0f / MAX_LOAD);

            if (_curCnt > 2)
            {
                UIFishVideoBoxCom.inst.ShowUp();
            }
        }

        /* 下落 */
        public void PlayDown(float ratio)
        {
            // The ratio is clamped, so blocks past MAX_LOAD keep the end position at Y_EMPTY +
            // DELTA_Y instead of sinking further.
            if (ratio > 1)
                ratio = 1;

            // 向水面进发
            UIBongFishingLayer.inst.tlDown.SetValue("lblBeginPos", this.x, this.y);
            UIBongFishingLayer.inst.tlDown.SetValue("lblEndPos", this.x, Y_EMPTY + ratio * DELTA_Y);
            UIBongFishingLayer.inst.tlDown.Play();
        }
    }
}
