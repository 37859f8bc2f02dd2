/// <summary>
/// Holds static timing values and on/off flags for UI animations.
/// </summary>
public class UIAnmCfg {
    public const float AVT_DELAY_OUT_AFTER_OPEN = 2f;
    
    public static float GROWTH_ITEM_FADE_DUR = 1.0f;
    public static bool IPO_ANM_ON = false;

    public static int deltaLvAd4Up = 0;
}
