/*
 * Returns false and, when tipsOnFail is set, shows the TIPS_22 confirm dialog when Unity reports
 * no network reachability.
 */
using UnityEngine;
public class NetworkUtil
{
	public static bool IsNetworkAvaiable(bool tipsOnFail = true)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(tipsOnFail)
            {
				WinTool.ShowConfirm(GameText.TIPS_22, "");
            }
			return false;
		}
		return true;
	}

}
