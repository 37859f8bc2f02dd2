// Stand-in for UnityEngine.WWW: a real HTTP GET/POST through HttpClient, or a file read for file://
// URLs, started in the constructor and finished on a worker thread; a coroutine yields on it until isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient _client = new HttpClient();

        readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        volatile bool _done;
        long _received;
        long _total = -1;
        byte[] _bytes;
        string _error;

        public WWW(string url) : this(url, null, null) { }

        /// <summary>A GET when postData is null, else a POST of it; headers go with the request.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Task.Run(() => Fetch(url, postData, headers));
        }

        public bool isDone { get { return _done; } }
        public override bool keepWaiting { get { return !_done; } }

        /// <summary>The share of the body received, when its length is known; 1 once done.</summary>
        public float progress
        {
            get
            {
                if (_done) return 1f;
                long total = Interlocked.Read(ref _total);
                return total > 0 ? Math.Min(1f, (float)Interlocked.Read(ref _received) / total) : 0f;
            }
        }

        /// <summary>Null on success, else what went wrong ("404 Not Found", a network or file error).</summary>
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes ?? new byte[0] : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    _bytes = await File.ReadAllBytesAsync(uri.LocalPath, _cancel.Token);
                    return;
                }
                using (var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri))
                {
                    if (postData != null) req.Content = new ByteArrayContent(postData);
                    if (headers != null)
                    {
                        foreach (var kv in headers)
                        {
                            if (req.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) continue;
                            // Content headers (Content-Type) belong to a body, empty for a GET.
                            if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                            req.Content.Headers.Remove(kv.Key);
                            req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                    }
                    using (var resp = await _client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
                    {
                        Interlocked.Exchange(ref _total, resp.Content.Headers.ContentLength ?? -1);
                        var ms = new MemoryStream();
                        using (var stream = await resp.Content.ReadAsStreamAsync(_cancel.Token))
                        {
                            var buf = new byte[81920];
                            int n;
                            while ((n = await stream.ReadAsync(buf, 0, buf.Length, _cancel.Token)) > 0)
                            {
                                ms.Write(buf, 0, n);
                                Interlocked.Add(ref _received, n);
                            }
                        }
                        _bytes = ms.ToArray();
                        if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e is OperationCanceledException ? "Aborted" : e.Message;
            }
            finally
            {
                _done = true;
            }
        }
    }
}
