// Stand-in for the game's server: a match (CSMatchReq) filled as a server with no other player online fills it, with AI
// opponents in the coefficient form, as many as the match needs (match_type x 2 - 1), each as strong as the asking
// player (coefficients 1). Each is the game's robot of the match's kind (the enemy table's survival robot for the
// survival rank, else its PVP robot: its id, AI and level, and one pack of its grenades and rockets as item_use counts
// it), named from chiji_name as the game names its robots, at the score of the first division (the server keeps no
// player's score), with the robot guns of wpnConfig (ids from 6): a rifle as main and a sniper rifle as deputy gun.
using System;
using System.Collections.Generic;
using pvp;

static class Match
{
    const int Grenade = 401;
    const int Rocket = 402;

    public static void Fill(CSMatchReq request, CSMatchRes reply)
    {
        bool survival = request.rank_type == (int)EnmRankType.EnmSurvivalMode;
        CSVReader enemies = Tables.Read("enemy");
        CSVReader items = Tables.Read("item_use");
        CSVReader names = Tables.Read("chiji_name");
        CSVReader guns = Tables.Read("wpnConfig");
        string robot = Robot(enemies, survival ? EnemyModel.E_ENEMY_TYPE.PUBG_ROBOT : EnemyModel.E_ENEMY_TYPE.PVP_ROBOT);
        int score = Tables.Read(survival ? "chiji_points" : "PVP_points").getInt(0, "total_points");
        Random random = new Random();
        reply.ai_data_type = PVP_AI_DATA_TYPE.AI_DATA_COE;
        for (int i = 0; i < request.match_type * 2 - 1; i++)
        {
            PvpAiCoeData ai = new PvpAiCoeData();
            ai.name = Name(names, random);
            ai.score = score;
            ai.level = enemies.getIntById(robot, "enemy_LV");
            ai.hp_coe = 1;
            ai.defend_coe = 1;
            ai.enemy_ID = int.Parse(robot);
            ai.ai_ID = enemies.getIntById(robot, "enemyAI_ID");
            ai.grenade_count = Count(enemies, items, robot, Grenade);
            ai.rpg_count = Count(enemies, items, robot, Rocket);
            ai.main_weapon = Gun(guns, 1, random);
            ai.deputy_weapon = Gun(guns, 2, random);
            reply.coe_ai_data_list.Add(ai);
        }
    }

    static string Robot(CSVReader enemies, EnemyModel.E_ENEMY_TYPE type)
    {
        for (int i = 0; i < enemies.num(); i++)
        {
            if (enemies.getInt(i, "enemy_type") == (int)type)
            {
                return enemies.get(i, "ID");
            }
        }
        return null;
    }

    // A single or double surname with a woman's or man's name, of one row.
    static string Name(CSVReader names, Random random)
    {
        int row = random.Next(names.num());
        return names.get(row, random.Next(2) == 0 ? "surname_single" : "surname_double")
            + names.get(row, random.Next(2) == 0 ? "name_woman" : "name_man");
    }

    static int Count(CSVReader enemies, CSVReader items, string robot, int item)
    {
        return Array.IndexOf(enemies.getById(robot, "item_ID").Split('|'), item.ToString()) < 0 ? 0 : items.getIntById(item.ToString(), "item_nub");
    }

    // One of the robot guns of the type (1 rifle, 2 sniper rifle).
    static PvpAiWeapon Gun(CSVReader guns, int type, Random random)
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < guns.num(); i++)
        {
            if (guns.get(i, "wpn_ID").StartsWith("6") && guns.getInt(i, "wpn_type") == type)
            {
                ids.Add(guns.getInt(i, "wpn_ID"));
            }
        }
        PvpAiWeapon gun = new PvpAiWeapon();
        gun.id = ids[random.Next(ids.Count)];
        gun.hurt_coe = 1;
        return gun;
    }
}
