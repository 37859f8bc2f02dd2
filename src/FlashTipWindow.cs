/*
 * Non-touchable toast that shows its text for KEEP_IN seconds, plays tFadeOut, and closes
 * FADE_OUT_DURATION later, 2.2 seconds in all.
 */
using FairyGUI;
using UI.Common;

public class FlashTipWindow : WindowExtend
{
	private const float KEEP_IN = 1f;
	private const float FADE_OUT_DURATION = 1.2f;

	private UIFlashTipFrame _uiPanel;

	private string _content = string.Empty;

	public FlashTipWindow(string content)
	{
		_content = content;
		fitType = FitScreen.FullScreen;
	}

	public override void Dispose()
	{
		// Both timers are removed so that a window closed early gets no callback into the nulled
		// panel.
		Timers.inst.Remove(OnFadeOut);
		Timers.inst.Remove(FadeOutComplete);
		_uiPanel.tFadeOut.Stop();
		_uiPanel = null;
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		
		_uiPanel = contentPane as UIFlashTipFrame;
		
		_uiPanel.touchable = false;
        _uiPanel.txtTips.text = _content;

		Timers.inst.Add(KEEP_IN, 1, OnFadeOut);
	}

	private void OnFadeOut(object param)
	{
		_uiPanel.tFadeOut.Play();
		Timers.inst.Add(FADE_OUT_DURATION, 1, FadeOutComplete);
	}

	private void FadeOutComplete(object param)
	{
		Close();
	}
}
