/*
 * Registers the constructed control panel as the static inst and clears it again on Dispose. The
 * video button is shown only while the live UITntItemCom reports fewer than one bomb.
 */
namespace UI.Lobby
{
    public partial class UIPirateBoatOpFrame
    {
        public static UIPirateBoatOpFrame inst { get; private set; }

        /* 构造 */
        override public void ConstructFromResource()
        {
            base.ConstructFromResource();

            inst = this;

            UpdateVideoBtn(); // 在关闭浮漂可用情况下 显示视频按钮
        }

        /* 析构 */
        override public void Dispose()
        {
            inst = null;

            base.Dispose();
        }

        /* 更新 视频按钮 */
        public void UpdateVideoBtn()
        {
            // With no counter instance, the button stays hidden.
            if (UITntItemCom.inst != null)
                btnVideo.visible = UITntItemCom.inst.cntBomb < 1;
            else
                btnVideo.visible = false;
        }
    }
}
