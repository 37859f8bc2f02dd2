/*
 * Modal two-button question dialog. Callers subscribe to onConfirm or onCancel, and each button
 * calls its listener before closing the window.
 */
using FairyGUI;
using UI.Common;

public class AskWindow : WindowExtend
{
	private UIAskFrame _uiPanel;

	private string _ubbContent = string.Empty;
	private string _confirmBtnTitle = string.Empty;
	private string _cancelBtnTitle = string.Empty;

	public EventListener onConfirm;
	public EventListener onCancel;

	/// <summary>
	/// The protected constructor sets the shared look and creates both listeners; the public
	/// constructor chains to it and stores the texts.
	/// </summary>
	protected AskWindow()
	{
		useModal = true;
		modalAlpha = 0.7f;
		closeWhenClickModal = true;
		fadeInType = FadeInType.ScaleIn;
		fadeOutType = FadeOutType.ScaleOut;
		
		onConfirm = new EventListener(this, "onConfirm");
		onCancel = new EventListener(this, "onCancel");
	}

	public AskWindow(string ubbContent, string confirmBtnTitle, string cancelBtnTitle) : this()
	{
		_ubbContent = ubbContent;
		_confirmBtnTitle = confirmBtnTitle;
		_cancelBtnTitle = cancelBtnTitle;
	}

	protected override void OnInit()
	{
		base.OnInit();
		
		_uiPanel = contentPane as UIAskFrame;

		InitView();

		InitControl();
	}

	#region 初始化

	private void InitView()
	{
		_uiPanel.txtContent.text = _ubbContent;
		// A null or empty title keeps the button's own title from the panel.
		if (!string.IsNullOrEmpty(_confirmBtnTitle))
		{
			_uiPanel.btnConfirm.title = _confirmBtnTitle;
		}

		if (!string.IsNullOrEmpty(_cancelBtnTitle))
		{
			_uiPanel.btnCancel.title = _cancelBtnTitle;
		}
	}

	private void InitControl()
	{
		_uiPanel.btnCancel.onClick.Add(OnCloseClick);
		_uiPanel.btnConfirm.onClick.Add(OnConfirmClick);
	}

	#endregion

	#region 事件

	/// <summary>
	/// Only the cancel button raises onCancel here; closing by clicking the modal background goes
	/// through closeWhenClickModal and calls neither listener.
	/// </summary>
	private void OnCloseClick(EventContext context)
	{
		onCancel.Call();
		
		Close();
	}
	
	protected virtual void OnConfirmClick(EventContext context)
	{
		onConfirm.Call();
		
		Close();
	}

	#endregion

}
