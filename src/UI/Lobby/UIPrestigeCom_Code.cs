/*
 * Shows a prestige badge chosen by the level saved in PlayerPrefs under "prestige_lv", and a
 * multiplier label driven by GameModel.instHack.ipoRounds. A level-up bubble appears when the
 * saved level is below 3 and differs from ipoRounds. Clicking it saves ipoRounds as the new level,
 * fades the old badge out to be disposed, and builds the new badge and fades it in. The wrapper
 * hooks fade the holder in on add and report its global centre.
 */
using FairyGUI;
using UnityEngine;

namespace UI.Lobby
{
    public partial class UIPrestigeCom
    {
        /// <summary>
        /// Gives IWrapperItem access to this component as a GObject.
        /// </summary>
        public GObject obj => this;

        /* 重载 构造 */
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            comLvUpTips.onClick.Add(OnLvUpClick); // 添加按钮侦听
        }

        /* 重载 析构 */
        public override void Dispose()
        {
            base.Dispose();
        }

        /* IWrapperItem */
        public void OnAdd2Wrapper()
        {
            tlFadeIn.Play();
        }

        /* IWrapperItem */
        public void OnRemovedWrapper()
        {

        }

        private GObject _objPrestige = null;

        /* 形成view 
         *  主要用在初始化 或者 声望变化之后 重新框架化自身
         *  注意 ： checkUpTips 表示是否检查升级气泡
         *         后续操作不修改气泡状态
         */
        public void Init(bool checkUpTips)
        {
            // Saved level 0 picks the Lv1 badge, 1 the Lv2 badge, and any other value the Lv3
            // badge.
            int prestigeLv = PlayerPrefs.GetInt("prestige_lv", 0);
            if (prestigeLv == 0)
            {
                _objPrestige = UIPrestigeLv1Com.CreateInstance();
                lblMulti.text = "";
            }
            else if (prestigeLv == 1)
            {
                _objPrestige = UIPrestigeLv2Com.CreateInstance();
                lblMulti.text = "X" + BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit);
            }
            else
            {
                _objPrestige = UIPrestigeLv3Com.CreateInstance();
                lblMulti.text = "X" + BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit);
            }

            // Index 0 places the badge under the label and bubble. Init does not remove an earlier
            // badge; PlayChangePrestige fades the old one out itself.
            AddChildAt(_objPrestige, 0);

            // 对于0 而言  不应该可见   
            int lvReal = GameModel.instHack.ipoRounds;
            // Overwrites the label text set above, based on ipoRounds: 0 hides and blanks the
            // label, and any other value shows "X" followed by rateReputationProfit.
            lblMulti.visible = lvReal > 0;
            if (lvReal == 0)
            {
                lblMulti.text = "";
            }
            else if (lvReal == 1)
            {
                lblMulti.text = "X" + BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit);
            }
            else
            {
                lblMulti.text = "X" + BigNumberUtil.Int2Str(GlobalDef.rateReputationProfit);
            }

            if (checkUpTips)
                CheckLvUpTips();
        }

        /* 播放升级动画 */
        public void PlayLvUp()
        {
            tlLvUp.Play(OnLvUpEnd);
        }

        /* 升级动画播放完毕 */
        private void OnLvUpEnd()
        {
            // 检查是否需要生成升级气泡
            CheckLvUpTips();
        }

        /* 播放升级过场动画 ~~ 播放过场动画之后 形成新的样式函数 */
        private void PlayChangePrestige()
        {
            /* 尝试保留信息 */
            PlayerPrefs.SetInt("prestige_lv", GameModel.instHack.ipoRounds);

            tlChange.Play();
            (_objPrestige as IPrestige).FadeOut2Dispose(); // 老的渐消  形成新的UI
            // Runs after FadeOut2Dispose has started on the old badge, because Init replaces
            // _objPrestige. Passing false leaves the bubble as the click closed it.
            Init(false);
            (_objPrestige as IPrestige).FadeIn();
        }


        ///////////////////   外部接口////////////////////////
        // 取出在Wrapper 中中心点
        public Vector2 fetchCenterPos()
        {
            // Converts gpPos from this component's local space to global coordinates.
            return this.LocalToGlobal(gpPos.xy);
        }

        ////////////////////// 回调操作callback
        // 更换声望样貌
        private void OnLvUpClick(EventContext context)
        {
            // 关闭气泡
            comLvUpTips.visible = false;

            PlayChangePrestige();
        }

        // 检查是否需要出现升级气泡
        private void CheckLvUpTips()
        {
            int curPrestigeLv = PlayerPrefs.GetInt("prestige_lv", 0);
            // The bubble shows only when the saved level is below 3 and differs from ipoRounds.
            // For example, saved 1 with ipoRounds 2 shows it, while saved 2 with ipoRounds 2, or
            // saved 3, hides it.
            comLvUpTips.visible = curPrestigeLv >= 3 ? false : curPrestigeLv == GameModel.instHack.ipoRounds ? false : true;
        }
    }
}
