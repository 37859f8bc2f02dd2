using System;

/// <summary>
/// Remote roots, all under the URL root set by the environment variable GAME_URL_ROOT (default
/// http://localhost:8080). The APK paths take the channel as {0} and end with "/", so a relative
/// apk URL can follow them.
/// </summary>
public static class GamePath
{
    private static readonly string URL_ROOT = FetchUrlRoot();

    // No trailing slash: AliyunUtil signs what follows it, a path that starts with "/".
    public static readonly string API_ROOT_URL = URL_ROOT + "/api";
    public static readonly string ILLUSTRATION_URL_ROOT = URL_ROOT + "/illustrate/";
    public static readonly string PATH_APK_URL = URL_ROOT + "/apk/{0}/";
    public static readonly string PATH_APK_INTERNAL_URL = URL_ROOT + "/apk_internal/{0}/";

    private static string FetchUrlRoot()
    {
        string root = Environment.GetEnvironmentVariable("GAME_URL_ROOT");
        return (string.IsNullOrEmpty(root) ? "http://localhost:8080" : root).TrimEnd('/');
    }
}
