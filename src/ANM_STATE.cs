/// <summary>
/// Holds the string keys for the idle and moving animation states.
/// </summary>
public class ANM_STATE {
    public static string IDLE = "idle";
    public static string MOVE = "move";
}
