using FairyGUI.Utils;

/// <summary>
/// The game's UBB parser; it adds no tags of its own.
/// </summary>
public class MyUBBParser : UBBParser
{
    public MyUBBParser()
    {
    }
}
