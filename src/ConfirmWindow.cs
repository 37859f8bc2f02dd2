/*
 * Modal single-button notice showing rich text; its only button closes the window, and no callback
 * is raised.
 */
using FairyGUI;
using UI.Common;

public class ConfirmWindow:WindowExtend
{
	private UIConfirmFrame _uiPanel;
	
	private string _ubbContent = string.Empty;
	private string _confirmBtnTitle = string.Empty;

	/// <summary>
	/// The private constructor holds the shared modal and fade settings, so windows are created
	/// only through the public constructor.
	/// </summary>
	private ConfirmWindow()
	{
		useModal = true;
		modalAlpha = 0.7f;
		closeWhenClickModal = true;
		fadeInType = FadeInType.ScaleIn;
		fadeOutType = FadeOutType.ScaleOut;
	}

	public ConfirmWindow(string ubbContent, string confirmBtnTitle) : this()
	{
		_ubbContent = ubbContent;
		_confirmBtnTitle = confirmBtnTitle;
	}

	protected override void OnInit()
	{
		base.OnInit();
		
		_uiPanel = contentPane as UIConfirmFrame;

		InitView();

		InitControl();
	}

	#region 初始化

	private void InitView()
	{
		_uiPanel.txtContent.text = _ubbContent;
		// A null or empty title leaves the panel's button title unchanged.
		if (!string.IsNullOrEmpty(_confirmBtnTitle))
		{
			_uiPanel.btnConfirm.title = _confirmBtnTitle;
		}
	}

	private void InitControl()
	{
		_uiPanel.btnConfirm.onClick.Add(OnCloseClick);
	}

	private void OnCloseClick()
	{
		Close();
	}

	#endregion
}
