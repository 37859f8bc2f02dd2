/*
 * Sets up the lobby scene. Awake loads config and starts the ad broker without waiting for remote
 * config. Start opens the main window and sends the scene-switch-close and lobby-show messages.
 * OnDestroy closes the main window. ONLY_HIDE_WINDOW is empty, so both loops do nothing.
 */
using FairyGUI;
using UnityEngine;

#pragma warning disable 618

public class LobbyInit : MonoBehaviour
{
	readonly WindowId[] ONLY_HIDE_WINDOW = {
	};

	void Awake()
	{
		GameModel.inst.InitCfgInfo();
		// Passing false skips the RmtCfg.inst.hasInit check in InitAdBroker.
		this.InitAdBroker(false);
	}

	void Start()
	{
		WindowManager.Open(WindowId.MAIN);
		foreach (var wind in ONLY_HIDE_WINDOW)
		{
			if (WindowManager.IsOpened(wind))
			{
				WindowManager.Open(wind);
			}
		}
		Message.Send(MsgType.CLOSE_SCENE_SWITCH, false);
		Message.Send(MsgType.LOBBY_SHOW, null);
	}

	void OnDestroy()
	{
		WindowManager.Close(WindowId.MAIN, true);
		foreach (var wind in ONLY_HIDE_WINDOW)
		{
			if (WindowManager.IsOpened(wind))
			{
				WindowManager.Close(wind, true);
			}
		}
	}

	void InitAdBroker(bool checkRmt = true)
	{
		// When checkRmt is true, ads start only after remote config has initialised.
		if (checkRmt && !RmtCfg.inst.hasInit)
		{
			return;
		}
		AdAgent.inst.InitAd();
		AdAgent.inst.AppStart();
	}
}
