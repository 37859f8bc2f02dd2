/*
 * Finds textures, asset bundles and text in two local roots: the app's streaming assets folder and
 * its persistent data folder, with streaming assets checked first. It also fetches remote files
 * through a shared loader. Save2Local writes downloaded bytes under persistent data, so later
 * cache lookups find them there. The GenTex overloads decode raw image bytes into textures. The
 * local Fetch methods invoke their callback before they return.
 */
using System.IO;
using UnityEngine;

public class JigsawAssetUtil
{
    /// <summary>
    /// Returns true when the file exists in either root. For example, "a/b.png" is checked at
    /// streamingAssets/a/b.png and then at persistentData/a/b.png.
    /// </summary>
    public static bool HasCachedImage(string relativePath)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            return true;
        }
        path = Path.Combine(Application.persistentDataPath, relativePath);
        if (File.Exists(path))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same two-root order as HasCachedImage but decodes the first match. Returns null
    /// when neither root has the file.
    /// </summary>
    public static Texture2D GenJigsawTexFromCache(string relativePath)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            return GenTex(path);
        }
        path = Path.Combine(Application.persistentDataPath, relativePath);
        if (File.Exists(path))
        {
            return GenTex(path);
        }
        return null;
    }
    /// <summary>
    /// Tries streaming assets through FetchTexInStreamAsync and falls back to persistent data
    /// inside that callback. The callee receives null when both roots miss.
    /// </summary>
    public static void FetchTexFromLocal(string relativePath, DelegateDef.calleeTex2Void callee)
    {
        FetchTexInStreamAsync(relativePath, delegate (Texture2D tex)
        {
            if (tex != null)
            {
                callee(tex);
            }
            else
            {
                string path = Path.Combine(Application.persistentDataPath, relativePath);
                if (File.Exists(path))
                {
                    callee(GenTex(path));
                }
                else
                {
                    callee(null);
                }
            }
        });
    }

    /// <summary>
    /// The callback runs synchronously with either a decoded texture or null.
    /// </summary>
    public static void FetchTexInStreamAsync(string relativePath, DelegateDef.calleeTex2Void callee)
    {
        string path = Path.Combine(Application.streamingAssetsPath, relativePath);
        if (File.Exists(path))
        {
            callee(GenTex(path));
        }
        else
        {
            callee(null);
        }

    }

    /// <summary>
    /// This is the format given to every texture the GenTex overloads create, and it has no alpha
    /// channel.
    /// </summary>
    public static TextureFormat FORMAT_NO_ALPHA
    {
        get { return TextureFormat.ETC_RGB4; }
    }
    /// <summary>
    /// Reads the whole file into memory and decodes it. LoadImage resizes the texture to the
    /// decoded image, so the initial 2x2 size does not limit the result.
    /// </summary>
    internal static Texture2D GenTex(string path)
    {
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        byte[] bytes = new byte[fs.Length];
        fs.Read(bytes, 0, (int)fs.Length);
        fs.Close();
        Texture2D tex = new Texture2D(2, 2, FORMAT_NO_ALPHA, false);
        tex.LoadImage(bytes);
        return tex;
    }

    /// <summary>
    /// When relative is true, the path is resolved under persistent data only, never under
    /// streaming assets.
    /// </summary>
    internal static Texture2D GenTex(string path,bool relative)
    {
        if (!relative)
            return GenTex(path);
        else
            return GenTex(Path.Combine(Application.persistentDataPath, path));
    }

    /// <summary>
    /// Decodes image bytes that are already in memory, such as a download's result, with the same
    /// format as the file overload.
    /// </summary>
    internal static Texture2D GenTex(byte[] bytes)
    {
        Texture2D tex = new Texture2D(2, 2, FORMAT_NO_ALPHA, false);
        tex.LoadImage(bytes);
        return tex;
    }
    /// <summary>
    /// Loads strName relative to the illustration URL root. On success the bytes are saved to
    /// persistentData/Illustrate/strName and the callee gets true; null or empty results give
    /// false.
    /// </summary>
    public static void DownloadFile(string strName, DelegateDef.calleeBool2Void callee)
    {
        string url = Path.Combine(GamePath.ILLUSTRATION_URL_ROOT, strName);
        LoaderCluster.inst.Load(url, delegate (byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(false);
                return;
            }

            Save2Local("Illustrate/"+strName, bytes);
            callee(true);
        });
    }
    /// <summary>
    /// pathSave2 is relative to persistent data. An empty value skips saving, but the bytes still
    /// reach the callee.
    /// </summary>
    public static void DownloadFile(string url, DelegateDef.calleeBytes2Void callee, string pathSave2 = "")
    {
        LoaderCluster.inst.Load(url, delegate (byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(null);
                return;
            }
            if (!string.IsNullOrEmpty(pathSave2))
            {
                Save2Local(pathSave2, bytes);
            }
            callee(bytes);
        });
    }

    /// <summary>
    /// Works like the previous overload but also hands url back, so one callback can tell
    /// concurrent downloads apart.
    /// </summary>
    public static void DownloadFile(string url, DelegateDef.calleeStrBytes2Void callee, string pathSave2 = "")
    {
        LoaderCluster.inst.Load(url, delegate (byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                Debug.Log("Fail 2 load");
                callee(url,null);
                return;
            }
            if (!string.IsNullOrEmpty(pathSave2))
            {
                Save2Local(pathSave2, bytes);
            }
            callee(url,bytes);
        });
    }
    /// <summary>
    /// Emptiness is judged on rawBytes, not on txt. The raw bytes are what get saved, so the stored
    /// file matches what was received.
    /// </summary>
    public static void DownloadText(string url, DelegateDef.calleeStr2Void callee, string pathSave2 = "")
    {
        LoaderCluster.inst.Load(url, 
            delegate (string txt,byte[] rawBytes)
            {
                if (rawBytes == null || rawBytes.Length == 0)
                {
                    callee(null);
                    return;
                }
                if (!string.IsNullOrEmpty(pathSave2))
                {
                    Save2Local(pathSave2, rawBytes);
                }
                callee(txt);
            });

    }

    /// <summary>
    /// With packWithApp, streaming assets is tried first. Persistent data is tried only if no
    /// bundle was loaded and the file exists there. The callee receives null when both fail.
    /// </summary>
    public static void FetchABFromLocal(string relativePath, DelegateDef.calleeAB2Void callee, bool packWithApp = false)
    {
        AssetBundle ab = null;
        if (packWithApp)
        {
            string path = Path.Combine(Application.streamingAssetsPath, relativePath);
            ab = AssetBundle.LoadFromFile(path);
        }
        if (ab == null && File.Exists(Path.Combine(Application.persistentDataPath, relativePath)))
        {
            string path = Path.Combine(Application.persistentDataPath, relativePath);
            ab = AssetBundle.LoadFromFile(path);
        }
        callee(ab);
    }

    /// <summary>
    /// FileMode.Create overwrites any existing file, and missing parent directories are created
    /// first. With fullPath true, relativePath is used as given instead of under persistent data.
    /// </summary>
    public static void Save2Local(string relativePath, byte[] bytes, bool fullPath = false)
    {
        string path = relativePath;
        if (!fullPath)
            path = Path.Combine(Application.persistentDataPath, relativePath);
        string dir = Path.GetDirectoryName(path);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
    }

    /// <summary>
    /// Encodes the text as UTF-8 without a byte-order mark and passes it to the byte overload.
    /// </summary>
    public static void Save2Local(string relativePath, string txt, bool fullPath = false)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(txt);
        Save2Local(relativePath, bytes);
    }

    /// <summary>
    /// Returns an empty string when a relative path does not exist. With fullPath true there is no
    /// existence check, so a missing file makes the FileStream constructor throw.
    /// </summary>
    public static string ReadFromLocal(string relativePath, bool fullPath = false)
    {
        string path = relativePath;
        if (!fullPath)
        {
            path = Path.Combine(Application.persistentDataPath, relativePath);
            if (!File.Exists(path))
            {
                return "";
            }
        }
        FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        byte[] bytes = new byte[fs.Length];
        fs.Read(bytes, 0, (int)fs.Length);
        fs.Close();
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Returns the MD5 digest of the bytes as a lowercase hexadecimal string.
    /// </summary>
    public static string FetchMd5(byte[] bytes)
    {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(bytes);
        string hashStr = "";
        for (int i = 0; i < result.Length; i++)
        {
            // Two digits per byte, so 0x0A becomes "0a" and the result is always 32 characters.
            hashStr += result[i].ToString("x2");
        }
        return hashStr;
    }

}
