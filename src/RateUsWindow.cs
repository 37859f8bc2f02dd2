using FairyGUI;
using UI.Lobby;
using UnityEngine;

/// <summary>
/// The rating prompt: five stars, and a rate button that opens the store page for a high score.
/// It is offered until the player has rated once.
/// </summary>
public class RateUsWindow : WindowExtend
{
	private const int GOOD_SCORE = 4;

	private UIRateUsFrame _uiPanel;
	private UIRateUsStar[] _arrStar;
	private int _score = 5;

	public RateUsWindow()
	{
		useModal = true;
		modalAlpha = 0.7f;
		fitType = FitScreen.Center;
		fadeInType = FadeInType.ScaleIn;
		fadeOutType = FadeOutType.ScaleOut;
	}

	public static void OpenScorePage()
	{
		if (PlayerPrefs.GetInt("rate_us_done", 0) == 1)
		{
			return;
		}
		WindowManager.Open(WindowId.RATE_US);
	}

	protected override void OnInit()
	{
		base.OnInit();
		_uiPanel = contentPane as UIRateUsFrame;
		_arrStar = new[] { _uiPanel.star1, _uiPanel.star2, _uiPanel.star3, _uiPanel.star4, _uiPanel.star5 };
		for (int i = 0; i < _arrStar.Length; i++)
		{
			_arrStar[i].onClick.Add(OnStarClick);
		}
		_uiPanel.btnRate.onClick.Add(OnRateClick);
		_uiPanel.btnClose.onClick.Add(Close);
		UpdateStars();
	}

	private void OnStarClick(EventContext context)
	{
		_score = System.Array.IndexOf(_arrStar, context.sender) + 1;
		UpdateStars();
	}

	private void UpdateStars()
	{
		for (int i = 0; i < _arrStar.Length; i++)
		{
			_arrStar[i].ctrlState.selectedIndex = i < _score ? 1 : 0;
		}
	}

	private void OnRateClick(EventContext context)
	{
		PlayerPrefs.SetInt("rate_us_done", 1);
		// Only a good score goes on to the store page; a low one just closes.
		if (_score >= GOOD_SCORE)
		{
			Application.OpenURL("market://details?id=" + Application.identifier);
		}
		Close();
	}
}
