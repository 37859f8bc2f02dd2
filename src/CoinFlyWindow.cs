/*
 * Full-screen coin animation. Once shown, it plays the tFly transition, then flies each coin in
 * turn to the top coin counter's icon and closes when the sequence ends. Dispose cancels the
 * pending start, kills the sequence and stops tFly.
 */
using DG.Tweening;
using FairyGUI;
using UI.Common;
using UnityEngine;

public class CoinFlyWindow : WindowExtend
{
	private UICoinFlyFrame _uiPanel;
	private Sequence _sequence;
    private bool _showSettleWhenClose;

    public CoinFlyWindow()
	{
        fitType = FitScreen.FullScreen;
    }

    public CoinFlyWindow(bool showSettleWhenEnd)
	{
        fitType = FitScreen.FullScreen;
        _showSettleWhenClose = showSettleWhenEnd;
	}
	

	public override void Dispose()
	{
		Timers.inst.Remove(DropCoin);
		
		if (null != _sequence)
		{
			_sequence.Kill();
			_sequence = null;
		}

		_uiPanel.tFly.Stop();
		_uiPanel = null;
		base.Dispose();
    }

	protected override void OnInit()
	{
		base.OnInit();

		_uiPanel = contentPane as UICoinFlyFrame;

	}
	
	protected override void OnShown()
	{
		base.OnShown();

		// Starting is deferred to the next frame, and Dispose removes this call if the window goes
		// before it runs.
		Timers.inst.CallLater(DropCoin);
	}

	private void DropCoin(object param)
	{
        SoundTool.inst.PlaySoundEffect("Sound/coin_move");
        _uiPanel.tFly.Play(() =>
			{
				FlyCoin();
			});
	}

	private void FlyCoin()
	{
		int cnt = _uiPanel.numChildren;

		UICoinCom top = UICoinCom.topCom;
		Vector3 destPos = top.LocalToRoot(top.imgCoin.position, GRoot.inst);

		_uiPanel.effectBom.position = destPos;

		_sequence = DOTween.Sequence();

		// Coins are looked up by the names cvs0 up to cvs(numChildren-1); a child that is missing
		// or of another type is skipped.
		for (int i = 0; i < cnt; i++)
		{
			UIFlyCoinCom imgCoin = _uiPanel.GetChild(string.Format("cvs{0}", i)) as UIFlyCoinCom;
			if (null != imgCoin)
			{

				_sequence.AppendCallback(() =>
					{

						DOTween.To(
							() =>
							{
								return imgCoin.position;
							},
							(upPos) =>
							{
								imgCoin.position = upPos;
							},
							destPos, 0.6f).SetEase(Ease.InOutQuart).onComplete = () =>
						{
							imgCoin.alpha = 0;
							_uiPanel.effectBom.tEffect.Stop();
							_uiPanel.effectBom.rotation = Random.Range(0, 360);
							_uiPanel.effectBom.tEffect.Play();
						};
					});

				_sequence.AppendInterval(0.15f);
			}
		}

		// With n coins, the last flight starts at (n-1)·0.15 s and lasts 0.6 s, while the sequence
		// ends at n·0.15+0.5 s, so Close runs 0.05 s after the last coin lands.
		_sequence.AppendInterval(0.5f);

		_sequence.SetEase(Ease.Linear);

		_sequence.Play();

		_sequence.onComplete = () =>
		{
			Close();
		};
	}
}
