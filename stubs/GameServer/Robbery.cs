// Stand-in for the game's server: a base robbery as the server keeps it: the rob list it served, the battle it opened on
// one of its bases (EnterLevelReq's index in that list; none for a plunder) with the attacker as it answered him, and
// that battle's settlement (LevelSettlementReq): the attacker as the battle opened him; for a won battle (battle_result
// 1) the card flop's five cards as a server with no card deck deals them (present and empty: none to open, nothing to
// pay) and the robbed base's loot as the list showed it (gold, diamonds, honour), its honour added to the attacker's.
using System.Collections.Generic;
using ProtoBuf;
using pvp;

static class Robbery
{
    const int Cards = 5;
    static List<RobBaseInfo> s_list = new List<RobBaseInfo>();
    static RobBaseInfo s_robbed;
    static UserInfo s_attacker;

    public static void Listed(GetRobListRes reply)
    {
        s_list = reply.roblist;
    }

    public static void Opened(EnterLevelReq request, EnterLevelRes reply)
    {
        s_robbed = request.defend == null ? null : s_list.Find(robbed => robbed.index == request.defend.index);
        s_attacker = reply.attack;
    }

    public static void Settle(LevelSettlementReq request, LevelSettlementRes reply)
    {
        reply.player = Serializer.DeepClone(s_attacker);
        if (request.battle_result != 1)
        {
            return;
        }
        for (int i = 0; i < Cards; i++)
        {
            reply.flops.Add(new Flop());
        }
        if (s_robbed != null)
        {
            reply.robbaseinfo = s_robbed;
            reply.player.honor += s_robbed.honor;
        }
    }
}
