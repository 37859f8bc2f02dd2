/*
 * Declares the lobby's fish, food and coin-effect enums.
 */
namespace UI.Lobby
{
  public enum FISH_TYPE
  {
    TYPE_0 = 0,
    TYPE_1,
    TYPE_2,
    TYPE_3,
    /// <summary>
    /// MAX comes after TYPE_3, so its value 4 equals the number of fish types.
    /// </summary>
    MAX,
  }

  public enum FOOD_TYPE
  {
    TYPE_0 = 0,
    TYPE_1,
    TYPE_2,
  }

  public enum COIN_OUT_EFT_TYPE
  {
    FLY_AD = 0,     // 看广告金币特效
    NORMAL,         // 金币特效
    LESS,
    DIAMOND,        // 钻石特效
    MAX,        
  }
}
