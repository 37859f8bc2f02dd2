using UnityEngine;

/// <summary>
/// The interface language: the locale saved under "langue", or zh_CN (LangueName lists the codes).
/// </summary>
public class LangueModel
{
    private static readonly LangueModel _inst = new LangueModel();

    public static LangueModel inst
    {
        get { return _inst; }
    }

    public string locale { get; private set; } = "zh_CN";

    private LangueModel()
    {
    }

    public void Init()
    {
        locale = PlayerPrefs.GetString("langue", "zh_CN");
    }
}
