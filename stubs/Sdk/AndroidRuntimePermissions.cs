// Stand-in for the Android runtime-permissions plugin: calls are recorded and logged, not performed.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidRuntimePermissions
{
    /// <summary>Every call made, in order.</summary>
    public static readonly List<string> calls = new List<string>();

    /// <summary>Would open the app's page in the Android settings.</summary>
    public static void OpenSettings()
    {
        calls.Add("OpenSettings");
        Debug.Log("[Android] OpenSettings");
    }
}
