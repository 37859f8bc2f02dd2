/*
 * Queues URL downloads and runs at most two at a time, each on a pooled ClusterLoader that drives
 * a Unity WWW request as a coroutine on the MonoBehaviour given to Init. Load records the URL in
 * the pending list and its callback in _dictCallee, then Process starts a loader if a slot is
 * free. A calleeStrBytes2Void request jumps to the front of the queue, while a calleeBytes2Void
 * request joins the back. When a loader ends, with success or failure, it calls OnLoad, which
 * fires that URL's callbacks, drops them, returns the loader to the idle pool and starts the next
 * pending URL. Init must run before any Load.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoaderCluster
{
    readonly static LoaderCluster _inst = new LoaderCluster();
    /// <summary>
    /// These fields are static so that ClusterLoader can reach them. They stay null until Init sets
    /// them.
    /// </summary>
    internal static MonoBehaviour _loaderTicker = null;
    internal static calleeUrl2Headers _calleeUrl2Headers = null;
    internal static calleeRequireHeaders _calleeRequireHeaders = null;
    public delegate Dictionary<string, string> calleeUrl2Headers(string url);
    public delegate bool calleeRequireHeaders(string url);

    /// <summary>
    /// Process compares the active count to this with ==, which is enough because each call adds at
    /// most one loader after the check.
    /// </summary>
    const int MAX_LODER_CNT = 2;
    /// <summary>
    /// This counts retries after the first failed attempt, not the total number of attempts.
    /// </summary>
    internal const int MAX_ERROR = 3;

    /// <summary>
    /// Maps each URL to its callbacks of either delegate type. Repeat requests for a URL share one
    /// list, so one download serves them all.
    /// </summary>
    private Dictionary<string, List<object>> _dictCallee = new Dictionary<string, List<object>>();
    private List<ClusterLoader> _lstLoader = new List<ClusterLoader>();
    private List<ClusterLoader> _lstLoaderIdle = new List<ClusterLoader>();
    /// <summary>
    /// Works as a queue: Process always takes index 0 next.
    /// </summary>
    private List<string> _lstPenddingUrl = new List<string>();

    private LoaderCluster() { }

    public static LoaderCluster inst
    {
        get
        {
            return _inst;
        }
    }

    public void Init(MonoBehaviour ticker, calleeUrl2Headers calleeUrl2Headers = null, calleeRequireHeaders calleeRequireHeaders = null)
    {
        _loaderTicker = ticker;
        _calleeUrl2Headers = calleeUrl2Headers;
        _calleeRequireHeaders = calleeRequireHeaders;
    }

    public void Load(string url, DelegateDef.calleeBytes2Void callee)
    {
        // A URL that is already loading has left this list, so asking for it again queues a second
        // download.
        if (_lstPenddingUrl.IndexOf(url) == -1)
        {
            _lstPenddingUrl.Add(url);
        }
        AddCallee(url, callee);

        Process();
    }

    public void Load(string url, DelegateDef.calleeStrBytes2Void callee)
    {
        if (_lstPenddingUrl.IndexOf(url) == -1)
        {
            // Inserting at 0 makes this URL the next one that Process starts.
            _lstPenddingUrl.Insert(0, url);
        }
        AddCallee(url, callee);
        Process();
    }

    /// <summary>
    /// Only active loaders are checked, so a URL that is still queued reports false.
    /// </summary>
    public bool IsLoading(string url)
    {
        foreach (var item in _lstLoader)
        {
            if (item != null && item._strUrl == url) return true;
        }
        return false;
    }

    public void Cancel(string url, DelegateDef.calleeBytes2Void callee)
    {
        this.CancelCallee(url, callee);
    }

    public void Cancel(string url, DelegateDef.calleeStrBytes2Void callee)
    {
        this.CancelCallee(url, callee);
    }

    private void CancelCallee(string url, object callee)
    {
        if (!_dictCallee.ContainsKey(url))
        {
            return;
        }

        List<object> lstCallee = _dictCallee[url];
        if (lstCallee == null || lstCallee.Count == 0)
        {
            return;
        }

        // Remove matches by delegate equality, so it must be passed the same method and target
        // that were registered.
        lstCallee.Remove(callee);
        if (lstCallee.Count == 0)
        {
            // Once the last callback is gone the URL is taken off the queue. A load already
            // running still finishes, but nobody is notified.
            _lstPenddingUrl.Remove(url);
        }
    }

    public float CurProgress
    {
        get
        {
            // This reports only the first active loader's progress, or 0 when nothing is loading.
            if (_lstLoader.Count > 0)
            {
                return _lstLoader[0].Progress;
            }
            return 0;
        }
    }

    #region internal
    // 加载完成，这个函数保证会被调用
    internal void OnLoad(ClusterLoader loader)
    {
        // Callbacks run before the loader goes back to the pool, while its bytes and text still
        // describe this URL.
        ProcessCallee(loader._strUrl, loader);
        RemoveCallee(loader._strUrl);
        // 把资源释放占用
        _lstLoader.Remove(loader);
        _lstLoaderIdle.Add(loader);
        // Each completion starts at most one new load, which refills the freed slot.
        Process();
    }

    #endregion

    ////////////////////////private/////////////////
    private void Process()
    {
        if (_lstPenddingUrl.Count == 0) return;
        if (_lstLoader.Count == MAX_LODER_CNT) return;

        ClusterLoader loader;
        // Idle loaders are reused first. A new one is created only when the pool is empty.
        if (_lstLoaderIdle.Count == 0)
        {
            loader = new ClusterLoader();
        }
        else
        {
            loader = _lstLoaderIdle[0];
            _lstLoaderIdle.RemoveAt(0);
        }
        _lstLoader.Add(loader);

        string strUrl = _lstPenddingUrl[0];
        _lstPenddingUrl.RemoveAt(0);

        loader.Load(strUrl);
    }

    private void AddCallee(string key, DelegateDef.calleeBytes2Void callee)
    {
        if (_dictCallee.ContainsKey(key))
        {
            List<object> lstCallee = _dictCallee[key];
            if (!lstCallee.Contains(callee))
            {
                lstCallee.Add(callee);
            }
        }
        else
        {
            List<object> lstCallee = new List<object>();
            lstCallee.Add(callee);
            _dictCallee.Add(key, lstCallee);
        }
    }

    private void AddCallee(string key, DelegateDef.calleeStrBytes2Void callee)
    {
        if (_dictCallee.ContainsKey(key))
        {
            List<object> lstCallee = _dictCallee[key];
            if (!lstCallee.Contains(callee))
            {
                lstCallee.Add(callee);
            }
        }
        else
        {
            List<object> lstCallee = new List<object>();
            lstCallee.Add(callee);
            _dictCallee.Add(key, lstCallee);
        }
    }

    private void RemoveCallee(string key)
    {
        if (_dictCallee.ContainsKey(key))
        {
            _dictCallee.Remove(key);
        }
    }

    private void ProcessCallee(string key, ClusterLoader holder)
    {
        if (_dictCallee.ContainsKey(key))
        {
            // A URL whose callbacks were all cancelled completes silently.
            if (_dictCallee[key].Count <= 0)
            {
                return;
            }
            // Each callback is called in its own delegate type, so one URL may mix both. The list
            // is copied first, as a callback may ask for the same URL again.
            foreach (var obj in _dictCallee[key].ToArray())
            {
                if (obj is DelegateDef.calleeStrBytes2Void)
                {
                    DelegateDef.calleeStrBytes2Void callee = obj as DelegateDef.calleeStrBytes2Void;
                    // On failure holder.text is "" and holder.bytes is null, so callbacks must
                    // handle both.
                    callee(holder.text, holder.bytes);
                }
                else
                {
                    // Every entry that is not calleeStrBytes2Void is treated as calleeBytes2Void,
                    // the only other type AddCallee stores.
                    DelegateDef.calleeBytes2Void callee = obj as DelegateDef.calleeBytes2Void;
                    callee(holder.bytes);
                }
            }

        }
    }
}

// internal class

internal class ClusterLoader
{
    internal string _strUrl;
    WWW _loader;
    /// <summary>
    /// Counts failed attempts for the current URL. A fresh Load resets it to 0.
    /// </summary>
    int _errorCnt = 0;
    bool _loadFail = false;
    /// <summary>
    /// Kept so that DestoryCurLoader can stop the coroutine waiting on the old request.
    /// </summary>
    Coroutine _curCoroutine;

    private void DestoryCurLoader()
    {
        if (null != _loader)
        {
            // The coroutine is stopped before Dispose, so the old LoadProcess cannot report a
            // request that is being discarded.
            LoaderCluster._loaderTicker.StopCoroutine(_curCoroutine);
            _loader.Dispose();
            _loader = null;
        }
    }

    internal float Progress
    {
        get { return null == _loader ? 0 : _loader.progress; }
    }

    internal void Load(string url)
    {
        _strUrl = url;

        this.StartLoading();
    }

    internal byte[] bytes
    {
        get
        {
            // Returns null while the request runs, and after a final failure.
            if (null == _loader || !_loader.isDone || _loadFail)
            {
                return null;
            }
            return _loader.bytes;
        }
    }

    internal string text
    {
        get
        {
            if (null == _loader || !_loader.isDone || _loadFail)
            {
                return "";
            }
            return _loader.text;
        }
    }

    private void StartLoading(bool isErrorReload = false)
    {
        if (isErrorReload)
        {
            // A retry keeps counting toward MAX_ERROR, while a new load starts again from zero.
            _errorCnt++;
        }
        else
        {
            _errorCnt = 0;
        }

        // A pooled loader still holds its previous request, and that request is stopped and
        // disposed here before the new one is created.
        DestoryCurLoader();
        _loadFail = false;
        if (null != LoaderCluster._calleeRequireHeaders && LoaderCluster._calleeRequireHeaders(_strUrl))
        {
            // Signed headers are added only when a require-headers callback is registered and
            // accepts this URL.
            _loader = new WWW(_strUrl, null, LoaderCluster._calleeUrl2Headers(_strUrl));
        }
        else
        {
            _loader = new WWW(_strUrl);
        }
        _curCoroutine = LoaderCluster._loaderTicker.StartCoroutine(LoadProcess());
    }

    private IEnumerator LoadProcess()
    {
        // Yielding the WWW resumes the coroutine once the request is done.
        yield return _loader;
        if (string.IsNullOrEmpty(_loader.error))
        {
            _loadFail = false;
            LoaderCluster.inst.OnLoad(this);
        }
        else
        {
            // A load with an error text is tried again, and reported as failed after the last try.
            // With MAX_ERROR 3, there are at most four attempts before failure is reported.
            if (_errorCnt < LoaderCluster.MAX_ERROR)
            {
                this.StartLoading(true);
            }
            else
            {
                _loadFail = true;
                LoaderCluster.inst.OnLoad(this);
            }
        }
    }
}
