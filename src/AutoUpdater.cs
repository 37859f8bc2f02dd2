/*
 * Checks a remote JSON descriptor for a newer Android build, downloads the package and hands it to
 * the system installer. Init must run first so that the beta cohort is fixed before
 * OnWizardInfoLoaded picks infoBeta or infoAlpha. CheckingUpdate fetches the descriptor
 * asynchronously through LoaderCluster. The callback stores lastUpdateInfo and sets needUpdate and
 * _checked, which AutoUpdate and Recheck4Internal read to decide whether to open the update window
 * or fetch again. LoadApk saves the downloaded bytes under persistentDataPath, and InstallApk
 * picks an install route by the device API level.
 */
using System;
using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// Shape of the descriptor that LitJson fills; an entry missing from the JSON is left null.
/// </summary>
[Serializable]
public class UpdateWizard
{
    public ApkInfo infoAlpha;
    public ApkInfo infoBeta;
}

[Serializable]
public class ApkInfo
{
    /// <summary>
    /// NeedUpdate compares this dotted string with Application.version.
    /// </summary>
    public string version;
    public string url;
    public string brief;
    public string size;
}

public class AutoUpdater
{
    private AutoUpdater() { }
    private const string ApkFileName = "new_version.apk";

    private static readonly AutoUpdater _inst = new AutoUpdater();
    public static AutoUpdater inst { get { return _inst; } }

    /// <summary>
    /// Set only after a descriptor parses and a version is chosen; while it is true, CheckingUpdate
    /// returns at once, and only Recheck4Internal clears it.
    /// </summary>
    private bool _checked;
    /// <summary>
    /// Once Recheck4Internal sets this, nothing clears it. It switches the descriptor root to the
    /// internal URL and makes a positive result open the update window straight away.
    /// </summary>
    private bool _internalCheck;

    public ApkInfo lastUpdateInfo { get; private set; }
    public bool needUpdate { get; private set; }

    public void Init()
    {
        // The cohort is drawn once and persisted, so a player keeps it across launches; a stored 1
        // means beta and any other value does not.
        if (PlayerPrefs.HasKey("beta_user"))
        {
            GlobalDef.isBetaPlayer = PlayerPrefs.GetInt("beta_user", 0) == 1;
        }
        else
        {
            // About half of new installs become beta players.
            GlobalDef.isBetaPlayer = UnityEngine.Random.Range(0f, 1f) < 0.5f;
            PlayerPrefs.SetInt("beta_user", GlobalDef.isBetaPlayer ? 1 : 0);
        }
    }

    public void LoadApk(string url, DelegateDef.calleeStr2Void calleeLoaded)
    {
        LoaderCluster.inst.Load(url, (byte[] bytes) =>
        {
            // A missing or empty download reports null instead of a path, so callers must check
            // the result before installing.
            if (bytes == null || bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                calleeLoaded(null);
                return;
            }
            // Every download goes to the same file path under persistentDataPath.
            var path = Path.Combine(Application.persistentDataPath, "RRFC/" + ApkFileName);
            JigsawAssetUtil.Save2Local(path, bytes, true);
            CLog.Log("LoadApk success save to path : " + path);
            calleeLoaded(path);
        });
    }
    public bool CheckInstallPermission()
    {
        return true;
    }

    public void Recheck4Internal()
    {
        // Clearing both flags lets CheckingUpdate fetch again after an earlier successful check; a
        // positive result then opens the window from OnWizardInfoLoaded.
        _checked = false;
        needUpdate = false;
        _internalCheck = true;
        CheckingUpdate();
    }
    public bool InstallApk(string pathApk)
    {
        int sdkInt = 0;
        using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            sdkInt = version.GetStatic<int>("SDK_INT");
        }

        if (sdkInt < 24)
        {
            return installAppOld(pathApk);
        }
        else
        {
            return installAppNew(pathApk);
        }
    }

    public void AutoUpdate()
    {
        // A known pending update opens the window; otherwise a fetch starts only if no check has
        // succeeded yet.
        if (needUpdate)
        {
            WindowManager.Open(WindowId.AUTO_UPDATE, _internalCheck);
        }
        else if (!_checked)
        {
            CheckingUpdate();
        }
    }

    public void CheckingUpdate()
    {
        // Nothing here retries after a skip; a later AutoUpdate call is what tries again.
        if (_checked || !NetworkUtil.IsNetworkAvaiable(false))
        {
            return;
        }

        var url = System.IO.Path.Combine(FetchAutoUpdateUrlRoot(_internalCheck), "updateWizard.json");
        LoaderCluster.inst.Load(url, new DelegateDef.calleeStrBytes2Void(OnWizardInfoLoaded));
    }

    void OnWizardInfoLoaded(string strUpdateInfo, byte[] bytes)
    {
        // Empty text means the load failed. State is left untouched, so _checked stays false and a
        // later call can retry.
        if (string.IsNullOrEmpty(strUpdateInfo))
        {
            return;
        }

        try
        {
            var wizard = LitJson.JsonMapper.ToObject<UpdateWizard>(strUpdateInfo);
            // Beta players get infoBeta only when the descriptor has it; everyone else, and beta
            // players without a beta entry, fall back to infoAlpha.
            if (wizard.infoBeta != null && GlobalDef.isBetaPlayer)
            {
                lastUpdateInfo = wizard.infoBeta;
            }
            else
            {
                lastUpdateInfo = wizard.infoAlpha;
            }
            // If the chosen entry is null, reading its version throws, and the catch leaves
            // needUpdate false while _checked also stays false.
            needUpdate = NeedUpdate(Application.version, lastUpdateInfo.version);
            _checked = true;
            // Only an internal recheck opens the window here; the normal path waits for the next
            // AutoUpdate call.
            if (_internalCheck && needUpdate)
            {
                WindowManager.Open(WindowId.AUTO_UPDATE, _internalCheck);
            }
        }
        catch
        {
            needUpdate = false;
        }
    }

    public static bool NeedUpdate(string localVersion, string rmtVersion)
    {
        // Identical strings, or an empty string on either side, mean no update.
        if (localVersion == rmtVersion) return false;
        if (string.IsNullOrEmpty(localVersion)) return false;
        if (string.IsNullOrEmpty(rmtVersion)) return false;

        try
        {
            // Compared part by part, so 1.0.10 is older than 1.1.0; a missing part counts as 0.
            var local = localVersion.Split('.');
            var rmt = rmtVersion.Split('.');
            for (int i = 0; i < local.Length || i < rmt.Length; i++)
            {
                // Example: local 1.2 against remote 1.2.1 matches on 1 and 2, then compares 0 with
                // 1 and returns true. Local 1.10 against remote 1.9 returns false at the second
                // part. A non-numeric part makes int.Parse throw, and the catch reports no update.
                int l = i < local.Length ? int.Parse(local[i]) : 0;
                int r = i < rmt.Length ? int.Parse(rmt[i]) : 0;
                if (r != l) return r > l;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    //if it OK then return true ,else return false;
    static bool installAppOld(string apkPath)
    {
        try
        {
            AndroidJavaObject Intent = new AndroidJavaClass("android.content.Intent");
            string ACTION_VIEW = Intent.GetStatic<string>("ACTION_VIEW");
            int FLAG_ACTIVITY_NEW_TASK = Intent.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
            AndroidJavaObject file = new AndroidJavaObject("java.io.File", apkPath);
            AndroidJavaClass uriclass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uri = uriclass.CallStatic<AndroidJavaObject>("fromFile", file);
            intent.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive");
            intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
            intent.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller", "com.android.packageinstaller.PackageInstallerActivity");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intent);

            CLog.Log("Success");
            return true;
        }
        catch (Exception e)
        {
            CLog.Log("Error: " + e.Message);
            return false;
        }
    }
    //Fix Android 7.0 (API 24) above to install the APP
    public static bool installAppNew(string apkPath)
    {
        bool installed = true;
        CLog.Log("Installing App");
        try
        {

            //get currentActivity
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            // FileProvider.getUriForFile throws unless this authority (package name plus
            // ".fileprovider") matches a provider declared in the app manifest.
            var packageName = context.Call<string>("getPackageName") + ".fileprovider";
            //new intent
            AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
            string ACTION_VIEW = Intent.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
            int FLAG_ACTIVITY_NEW_TASK = Intent.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            int FLAG_GRANT_READ_URI_PERMISSION = Intent.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
            AndroidJavaObject file = new AndroidJavaObject("java.io.File", apkPath);
            //for API >= 24, we should use FileProvider for solving FileUriExposedException
            AndroidJavaClass provider = new AndroidJavaClass("android.support.v4.content.FileProvider");
            AndroidJavaObject uri = provider.CallStatic<AndroidJavaObject>("getUriForFile", context, packageName, file);
            intent.Call<AndroidJavaObject>("setDataAndType", uri, "application/vnd.android.package-archive");
            intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
            // This flag lets the installer read the content URI, which it could not open
            // otherwise.
            intent.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);
            currentActivity.Call("startActivity", intent);

            CLog.Log("Success");
        }
        catch (Exception e)
        {
            CLog.Log("Error: " + e.Message);
            installed = false;
        }
        return installed;
    }

    public static string FetchAutoUpdateUrlRoot(bool isInternalCheck)
    {
        // Picks the internal or public URL template from GamePath and fills its placeholder with a
        // fixed lower-cased name.
        return StringUtil.Format(isInternalCheck ? GamePath.PATH_APK_INTERNAL_URL : GamePath.PATH_APK_URL, "taptap".ToLower());
    }
}
