/// <summary>
/// Remote config state. hasInit stays false until a remote config has been applied; nothing in
/// the game fetches one, so ads start without it (LobbyInit passes checkRmt false).
/// </summary>
public class RmtCfg
{
    private static readonly RmtCfg _inst = new RmtCfg();

    public static RmtCfg inst
    {
        get { return _inst; }
    }

    public bool hasInit;

    private RmtCfg()
    {
    }
}
