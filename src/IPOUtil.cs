/*
 * Derives IPO earnings targets, reputation gains and rates from GameModel.instHack's round count
 * and reputation, and applies a successful IPO. The target and the gain both grow with each round.
 */
using System.Numerics;

public class IPOUtil
{
    //获取当前IPO需要的成就门槛
    public static BigInteger FetchNextTgt()
    {
        // The target is 200,000,000 in round 0 and 10^11 in round 1, then grows ×500 per round;
        // round 3 needs 10^11 × 250,000.
        if(GameModel.instHack.ipoRounds == 0)
        {
            return new BigInteger(200000000);
        } else if (GameModel.instHack.ipoRounds == 1)
        {
            return new BigInteger(100000000000);
        } else
        {
            return new BigInteger(100000000000) * BigInteger.Pow(500, GameModel.instHack.ipoRounds - 1);
        }
    }

    public static BigInteger FetchIpoReputation(int ipoRound = -1, bool adMulti = false)
    {
        if (ipoRound == -1)
        {
            return GameModel.instHack.bIpoReputation;
        }

        if (adMulti)
        {
            // The gain doubles each round: round 2 gives 1,200, or 1,600 with the ad multiplier.
            return 400 * BigInteger.Pow(2, ipoRound);
        }

        return 300 * BigInteger.Pow(2, ipoRound);
    }

    public static BigInteger CalRptRate()
    {
        if (GameModel.instHack.bIpoReputation <= 0)
        {
            return 1;
        }

        // Uses integer division, so 250 reputation gives 2.
        return GameModel.instHack.bIpoReputation / 100;
    }

    public static void OnIpoSucess(BigInteger bAppendValue, bool keepLv)
    {
        // Reads devourer 1's level before any reset, so devourer 1 must exist. Without keepLv,
        // devourers, supervisors, the training flag and growth unlocks return to their starting
        // state.
        RoundResetModel.instHack.OnCurSold(GameModel.instHack.FetchDevourer(1).lv);
        GameModel.instHack.OnIpoOnce(bAppendValue, keepLv);
        if (!keepLv)
        {
            DevourerUtil.ResetAllDevourers();
            SupervisorUtil.ResetAll();
            GlobalDef.isTrainingOpen = false;
            GameModel.instHack.UnlockGrowth4Init();
        }

        Message.Send(MsgType.LOBBY_IPO_RESET, null);
    }

    public static float CalNextRate(bool withAdMulti = true)
    {
        BigInteger delta = FetchIpoReputation(GameModel.instHack.ipoRounds, withAdMulti);
        if (GameModel.instHack.bIpoReputation <= 0)
        {
            return (float)delta / 100f;
        }

        // Returns the ratio of new to current reputation, cut to one decimal: 1,000 plus 300 gives
        // 13 / 10 = 1.3. With no reputation yet it is the gain over 100, such as 3.0.
        return (int)(10 * (GameModel.instHack.bIpoReputation + delta) / GameModel.instHack.bIpoReputation) / 10f;
    }

    public static bool CanOpenIpo(){
        // After the first IPO this stays open; CanIpo still checks this round's earnings.
        if (GameModel.instHack.ipoRounds > 0)
        {
            return true;
        }

        return GameModel.instHack.bCoinThisRounds >= FetchNextTgt();
    }

    public static bool CanIpo()
    {
        return GameModel.instHack.bCoinThisRounds >= FetchNextTgt();
    }
}
