// Stand-in for the API-gateway SDK's signing helper (namespace as the game imports it). It builds
// the gateway's documented string-to-sign and returns its HMAC-SHA256 in Base64.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace aliyun_api_gateway_sdk.Util
{
    public static class SignUtil
    {
        // Headers that have their own line in the string-to-sign or are the signature itself.
        static readonly string[] _unsigned = { "X-Ca-Signature", "X-Ca-Signature-Headers", "Accept", "Content-MD5", "Content-Type", "Date" };

        /// <summary>
        /// String-to-sign: method, Accept, Content-MD5, Content-Type and Date, one a line; then
        /// "key:value\n" for each signed header (X-Ca-* and the listed prefixes) sorted by key; then
        /// the path with the query and form parameters sorted by key ("k=v", or "k" when empty).
        /// </summary>
        public static string Sign(string path, string method, string secret, Dictionary<string, string> headers,
            Dictionary<string, string> querys, Dictionary<string, string> bodys, List<string> signHeaderPrefixList)
        {
            headers = headers ?? new Dictionary<string, string>();
            var sb = new StringBuilder(method.ToUpperInvariant()).Append('\n');
            foreach (var key in new[] { "Accept", "Content-MD5", "Content-Type", "Date" })
            {
                sb.Append(Header(headers, key)).Append('\n');
            }

            var signed = headers.Keys.Where(k => !_unsigned.Contains(k, StringComparer.OrdinalIgnoreCase) &&
                (k.StartsWith("X-Ca-", StringComparison.OrdinalIgnoreCase) ||
                 (signHeaderPrefixList != null && signHeaderPrefixList.Any(p => k.StartsWith(p, StringComparison.OrdinalIgnoreCase)))));
            foreach (var key in signed.OrderBy(k => k, StringComparer.Ordinal))
            {
                sb.Append(key).Append(':').Append(headers[key]).Append('\n');
            }

            var args = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var dict in new[] { querys, bodys })
            {
                if (dict == null) { continue; }
                foreach (var kv in dict) { args[kv.Key] = kv.Value; }
            }
            sb.Append(path);
            if (args.Count > 0)
            {
                sb.Append('?').Append(string.Join("&", args.Select(kv => string.IsNullOrEmpty(kv.Value) ? kv.Key : kv.Key + "=" + kv.Value)));
            }

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString())));
            }
        }

        static string Header(Dictionary<string, string> headers, string key)
        {
            foreach (var kv in headers)
            {
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase)) { return kv.Value ?? ""; }
            }
            return "";
        }
    }
}
