/*
 * Builds the extra request headers needed to call the API root through the API gateway when the
 * fixed country code is "CN". Url2Headers takes the URL path (the API root removed, the query cut
 * off) and the decoded query parameters. It signs them with SignUtil.Sign using GET, the app
 * secret and the Accept and Content-Type headers, then returns the full header set with the
 * signature added. IsUrlRequireHeader limits this to URLs that contain the API root, and only
 * while GlobalDef.useAliyun is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using aliyun_api_gateway_sdk.Util;
using ThirdSdk;

public class AliyunUtil
{
    internal static bool useAliyun
    {
        get
        {
            return ThirdSDK.inst.GetCurFixedCountryCode() == "CN";
        }
    }

    public static bool IsUrlRequireHeader(string url)
    {
        // GlobalDef.useAliyun is copied from useAliyun in PreloadInit.InitLoader, so the check
        // follows the country code read at startup.
        if (!GlobalDef.useAliyun) return false;
        return url.IndexOf(GamePath.API_ROOT_URL) != -1;
    }

    public static Dictionary<string, string> Url2Headers(string url)
    {
        string sign = Url2Sign(url);
        // With use4Sign false the result adds the signature method and key headers, and then
        // X-Ca-Signature because sign is non-empty.
        return GenHaderDict(false, sign);
    }

    private static string Url2Sign(string url)
    {
        string path = FetchApiUrlPath(url);

        string method = "GET";
        // The secret comes from the setting GAME_APP_SECRET; the placeholder stands when it is unset.
        string appSecret = Environment.GetEnvironmentVariable("GAME_APP_SECRET") ?? "YOUR_APP_SECRET";

        //add request header
        Dictionary<string, string> headers = GenHaderDict(true);

        //add querys
        Dictionary<string, string> querys = FetchParamsInUrl(url);

        //build sign str
        return SignUtil.Sign(path, method, appSecret, headers, querys, null, null);
    }

    private static string FetchApiUrlPath(string url)
    {
        // Replace removes every occurrence of the root, not only a leading one. For the root
        // followed by "user/info?id=3", this returns "user/info".
        var path = url.Replace(GamePath.API_ROOT_URL, "");
        var pPos = path.IndexOf("?");
        if (pPos == -1)
        {
            return path;
        }
        else
        {
            return path.Substring(0, pPos);
        }
    }

    private static Dictionary<string, string> FetchParamsInUrl(string url)
    {
        // Each match is one name=value pair after a ? or &, and the value stops at &, = or #. A
        // parameter without "=" is not matched.
        MatchCollection matches = Regex.Matches(url, @"[\?&](([^&=]+)=([^&=#]*))");
        Dictionary<string, string> paramsMap = new Dictionary<string, string>(matches.Count);
        foreach (Match match in matches)
        {
            // For "?a=1&b=x%20y" the map is {a: "1", b: "x y"}. A repeated name such as "?a=1&a=2"
            // makes Add throw ArgumentException.
            paramsMap.Add(Uri.UnescapeDataString(match.Groups[2].Value), Uri.UnescapeDataString(match.Groups[3].Value));
        }
        return paramsMap;
    }

    private static Dictionary<string, string> GenHaderDict(bool use4Sign, string sign = "")
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        //根据API的要求，定义相对应的Content-Type
        headers.Add("Accept", "application/json");
        headers.Add("Content-Type", "application/x-www-form-urlencoded");
        // With use4Sign true only Accept and Content-Type are returned, which is the header set
        // that Url2Sign passes to SignUtil.Sign.
        if(!use4Sign)
        {
            headers.Add("X-Ca-SignatureMethod", "HmacSHA256");
            headers.Add("X-Ca-Key", "YOUR_APP_KEY");
        }
        if (!string.IsNullOrEmpty(sign))
        {
            headers.Add("X-Ca-Signature", sign);
        }
        return headers;
    }
}
