/*
 * Checks JsonUtlis conversions between dictionaries and JSON text. Keys are written as their text
 * and read back as int, string or uint keys. Keys whose text collides throw, and unreadable input
 * yields a partial or empty dictionary.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// R1, R2: the dictionary and JSON conversions of the second part, with their error paths.
/// </summary>
public class JsonUtlisTests
{
    [Fact]
    public void DictionaryRoundTripsThroughJson()
    {
        var json = JsonUtlis.DicToJson(new Dictionary<int, string> { { 1, "a" }, { 20, "b" } });
        Assert.Equal("{\"1\":\"a\",\"20\":\"b\"}", json);
        Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 20, "b" } }, JsonUtlis.JsonToDic<int, string>(json));
        Assert.Equal("b", JsonUtlis.JsonToDic<string, string>(json)["20"]);
        // Index 1 of the key list is expected to be 20, the second key in the JSON.
        Assert.Equal(20u, new List<uint>(JsonUtlis.JsonToDic<uint, string>(json).Keys)[1]);
    }

    [Fact]
    public void KeysWithEqualTextThrowToTheCaller()
    {
        var dic = new Dictionary<object, int> { { 1, 1 }, { "1", 2 } };
        Assert.Throws<System.ArgumentException>(() => JsonUtlis.DicToJson(dic));
    }

    [Fact]
    public void ParseErrorsKeepWhatWasReadAndOtherKeyTypesGiveNothing()
    {
        // The non-numeric key "x" ends the read: the pair before it is kept, the one after it is
        // not.
        Assert.Equal(new Dictionary<int, int> { { 1, 5 } }, JsonUtlis.JsonToDic<int, int>("{\"1\":5,\"x\":6,\"3\":7}"));
        Assert.Empty(JsonUtlis.JsonToDic<int, int>("not json"));
        Assert.Empty(JsonUtlis.JsonToDic<long, int>("{\"1\":5}"));
    }
}
