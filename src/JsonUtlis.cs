/*
 * Converts dictionaries to and from JSON through LitJson, with string keys on the JSON side.
 * Writing turns each key into text with ToString. Reading parses keys back only for int, uint or
 * string key types, and logs and skips any other type. Errors are logged through Unity's Debug and
 * give an empty string or a partly filled dictionary.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class JsonUtlis
{
    public static string DicToJson<T1, T2>(IDictionary<T1, T2> dic)
    {
        Dictionary<string, T2> t = new Dictionary<string, T2>();
        foreach (var item in dic)
        {
            // Two keys with the same ToString text make Add throw here, outside the try, so the
            // exception reaches the caller.
            t.Add(item.Key.ToString(), item.Value);
        }

        string json = string.Empty;
        try
        {
            json = JsonMapper.ToJson(t);
        }
        catch (Exception ex)
        {
            Debug.LogError("@JsonUtlis DicToJson error !@" + ex.Message);
            return string.Empty;
        }

        return json;
    }

    public static Dictionary<T1, T2> JsonToDic<T1, T2>(string json)
    {
        Dictionary<T1, T2> dic = new Dictionary<T1, T2>();
        try
        {
            Dictionary<string, T2> t = JsonMapper.ToObject<Dictionary<string, T2>>(json);
            foreach (var item in t)
            {
                if (typeof(T1) == typeof(int))
                {
                    // The cast goes through object because T1 is generic; key "42" becomes int 42,
                    // while "abc" throws and is caught below.
                    dic.Add((T1)(object)int.Parse(item.Key), item.Value);
                    continue;
                }

                if (typeof(T1) == typeof(uint))
                {
                    dic.Add((T1)(object)uint.Parse(item.Key), item.Value);
                    continue;
                }

                if (typeof(T1) == typeof(string))
                {
                    dic.Add((T1)(object)item.Key, item.Value);
                    continue;
                }

                Debug.LogWarning("@JsonUtlis JsonToDic un handle type = " + typeof(T1) + "!");
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("@JsonUtlis parse json error !@" + ex.Message);
            // Entries added before the failure stay in the returned dictionary.
            return dic;
        }

        return dic;
    }
}
