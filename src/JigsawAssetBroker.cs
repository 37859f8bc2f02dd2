/*
 * Loads an asset bundle from the "Brief/" folder in local storage and passes it to a callback
 * along with the requested name. A missing bundle produces a null bundle in the callback.
 */
using System.IO;
using UnityEngine;

public class JigsawAssetBroker
{
    public static void FetchABAsync(string name, DelegateDef.calleeStrAB2Void calleeBack, bool loadFromRemote = true)
    {

        // Passing true makes the lookup try the app's streaming assets first and persistent data
        // second.
        JigsawAssetUtil.FetchABFromLocal(Path.Combine("Brief/", name), delegate (AssetBundle ab)
        {
            if (ab != null)
            {
                calleeBack(name, ab);
                return;
            }
            if (!loadFromRemote)
            {
                calleeBack(name, null);
                return;
            }
            calleeBack(name, null);
        }, true);
    }
}
