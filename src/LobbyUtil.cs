/*
 * Holds the current lobby state, which starts as HOME. CloseAllLobbyWindows closes each listed
 * window with false, but the list is empty.
 */
using UnityEngine;
using FairyGUI;

public class LobbyUtil
{
	public static LOBBY_STATE LobbyState = LOBBY_STATE.HOME;//当前大厅状态

	public static void CloseAllLobbyWindows()
	{
		WindowId[] windowIdArr = new WindowId[] {
		};

		int winLen = windowIdArr.Length;
		for (int i = 0; i < winLen; ++i)
		{
			WindowManager.Close(windowIdArr[i], false);
		}
	}
}
