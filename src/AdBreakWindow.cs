/*
 * Modal full-screen break that waits one second, shows the ad for the scene name given at
 * construction, then closes itself; the ad's callback loads the next ad for the same scene.
 */
using UI.Common;
using UnityEngine;

public class AdBreakWindow : WindowExtend
{
	private string _adSceneName;
	private UIAdBreakFrame _frmAdBreak;

	public AdBreakWindow(string adSceneName)
	{
		modal = true;
		fitType = FitScreen.FullScreen;
		
		_adSceneName = adSceneName;
	}

	protected override void OnInit()
	{
		base.OnInit();

		_frmAdBreak = contentPane as UIAdBreakFrame;
		
		TimeManager.Add(1f, OnShowAd, 1, this);
	}

	public override void Dispose()
	{
		TimeManager.Remove(this);
		
		_frmAdBreak = null;
		
		base.Dispose();
	}

	private void OnShowAd()
	{
		ADTrader.inst.Show(_adSceneName, delegate
		{
			ADTrader.inst.Load(_adSceneName);
		});
			
		Close();
	}
}
