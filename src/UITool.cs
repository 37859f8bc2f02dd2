using FairyGUI;
using UI.Common;
using UI.Lobby;
using UI.Preload;

/// <summary>
/// Loads the FairyGUI packages from Resources/UI_DIR and binds each package's component classes,
/// which must happen before anything of that package is created.
/// </summary>
public static class UITool
{
    public static string UI_DIR = "UI/";

    public static void LoadUIPackage(string pkgName, DelegateDef.calleeVoid onComplete)
    {
        UIPackage.AddPackage(UI_DIR + pkgName);
        BindPackage(pkgName);
        onComplete?.Invoke();
    }

    /// <summary>
    /// isAsync reports completion on the next frame; bundlePath is unused, the packages come from
    /// Resources.
    /// </summary>
    public static void LoadUIPackage(string pkgName, DelegateDef.calleeVoid onComplete, bool isAsync, string bundlePath)
    {
        if (!isAsync)
        {
            LoadUIPackage(pkgName, onComplete);
            return;
        }
        Timers.inst.CallLater((object param) => LoadUIPackage(pkgName, onComplete));
    }

    public static void RemoveAllPackage()
    {
        UIPackage.RemoveAllPackages();
    }

    private static void BindPackage(string pkgName)
    {
        switch (pkgName)
        {
            case UIPackageName.Preload:
                PreloadBinder.BindAll();
                break;
            case UIPackageName.Common:
                CommonBinder.BindAll();
                break;
            case UIPackageName.Lobby:
                LobbyBinder.BindAll();
                break;
        }
    }
}
