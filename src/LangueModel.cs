/// <summary>
/// The interface language. The texts are Chinese only, so nothing in the game reads the locale
/// saved under "langue".
/// </summary>
public class LangueModel
{
    private static readonly LangueModel _inst = new LangueModel();

    public static LangueModel inst
    {
        get { return _inst; }
    }

    private LangueModel()
    {
    }

    public void Init()
    {
    }
}
