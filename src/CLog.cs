using UnityEngine;

/// <summary>
/// Debug log that release start-up switches off (GameModel.InitCfgInfo sets FireLog false).
/// </summary>
public static class CLog
{
    public static bool FireLog = true;

    public static void Log(string msg)
    {
        if (FireLog)
        {
            Debug.Log(msg);
        }
    }
}
