// Stand-in for the game's server: a player's base as the server opens it for a new player: no experience (base level 1),
// its two energy stones (pvp.STONE_ID: attack and defence) at level 1 with the costs of their next level as
// PVP_energy_promote holds them (row stone x 100 + level), its finance at level 1, and no one robbed or robbing.
using System;
using pvp;

static class Base
{
    public static void Info(QueryBaseInfoRes reply)
    {
        CSVReader promote = Tables.Read("PVP_energy_promote");
        foreach (STONE_ID id in Enum.GetValues(typeof(STONE_ID)))
        {
            string row = ((int)id * 100 + 1).ToString();
            EnergyStone stone = new EnergyStone();
            stone.id = (int)id;
            stone.level = 1;
            reply.base_info.stone_list.Add(stone);
            EnergyStoneCost cost = new EnergyStoneCost();
            cost.id = promote.getIntById(row, "cost_id");
            cost.type = promote.getIntById(row, "cost_type");
            cost.num = promote.getIntById(row, "cost_number");
            reply.base_info.stone_cost_list.Add(cost);
        }
    }

    public static void Finance(QueryFinancialRes reply)
    {
        reply.financial_level = 1;
    }
}
