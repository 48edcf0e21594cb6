using System.Reflection;
using System.Text;
using pvp;
using UnityEngine;
using Xunit;
using static UiKit;

// A base robbery, played as a new player would: the PVP screen's base, whose rob list (the test's own server reply,
// one other player's base, where the stand-in lists none) shows the rival on the base screen; its rob button opens the
// robbery on the fort the server sends for it (two levels of one rifleman each, the fort scene laid out as the bounty's,
// its GameController making the player's root, with its two bases and the HUD's mask); both levels shot down from cover
// open the base's win board, which sends the settlement (100020) with the won result; the server's reply pays the
// rival's loot as the list showed it: the rob board shows it and pays its gold and diamonds, the player gets its honour,
// and the card board's quit hands the result to the win board (honour beyond the loot, score, experience). Home from
// the pause instead gives the fight up: the fail board sends the lost result, and nothing is paid.
public class BaseRobberyWinTests
{
    const string Fort = "PlayScene_fort";

    [Fact]
    public void AWonRobberySendsItsResultAndPaysTheLootToThePlayerAndTheBoards()
    {
        Robbery((player, gold, diamonds, honor) =>
        {
            SucessBoardPvpManager won = Win(player);
            StepUntil(() => Object.FindObjectOfType<BaseRobSuccessBoard>() != null);

            Assert.Equal(100020u, GameServer.LastCommand);
            Assert.Equal(1, PvpNetManager.Instance.PvpResult);
            BaseRobSuccessBoard robbed = Object.FindObjectOfType<BaseRobSuccessBoard>();
            Assert.Equal("300", Text(robbed, "BaseRobSuccess/GoldNum"));
            Assert.Equal("5", Text(robbed, "BaseRobSuccess/DiamondNum"));
            Assert.Equal("20", Text(robbed, "BaseRobSuccess/HonorNum"));
            Assert.Equal(gold + 300, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(diamonds + 5, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(honor + 20, (int)CurrencyManager.Instance.Honor);
            Assert.Equal("", Text(won, "endCounts/honorImg/honor_value"));
            Press(robbed, "BaseRobSuccess/CloseButton");
            Press(Object.FindObjectOfType<CardBoard>(), "DirectQuitButton");
            Assert.Equal("0", Text(won, "endCounts/honorImg/honor_value"));
            Assert.Equal("0", Text(won, "endCounts/Integral/IntegralNum"));
            Assert.Equal("0", Text(won, "endCounts/exp/ExpNum"));
        });
    }

    // Home from the pause board with no enemy shot down gives the fight up: the fail board opens and sends the lost
    // result, the one settlement the server gets, which pays nothing; no win board opens.
    [Fact]
    public void HomeFromThePauseOpensTheFailBoardAndSendsALostResult()
    {
        Robbery((player, gold, diamonds, honor) =>
        {
            int settlements = 0;
            GameServer.Answer<LevelSettlementRes>(reply => System.Threading.Interlocked.Increment(ref settlements));
            ActiveStateToggler pause = HudKit.PauseBoard();
            RsetScene home = pause.gameObject.AddComponent<RsetScene>();
            pause.ToggleActive();
            home.PauseReturnChoose();
            StepUntil(() => settlements == 1);
            EngineLoop.RunFrames(30);

            Transform canvas = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas");
            Assert.Single(canvas.GetComponentsInChildren<FailBoardManager>());
            Assert.Null(Object.FindObjectOfType<SucessBoardPvpManager>());
            Assert.Equal(1, settlements);
            Assert.Equal(0, GameServer.Received<LevelSettlementReq>().battle_result);
            Assert.Null(Object.FindObjectOfType<BaseRobSuccessBoard>());
            Assert.Equal(gold, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(diamonds, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(honor, (int)CurrencyManager.Instance.Honor);
        });
    }

    // A new player robs the rival from the base screen's rob log (the test's own server replies: the rob list and the
    // fort) and fights from cover in the fort: the fight is given the player and his gold, diamonds and honour before.
    static void Robbery(System.Action<PlayerData, int, int, int> fight)
    {
        GameServerSetting.Url = GameServer.Start();
        RobBaseInfo rival = new RobBaseInfo { uid = 9, name = "rival", power = 800, index = 1, gold = 300, diamond = 5, honor = 20 };
        GameServer.Answer<GetRobListRes>(reply => reply.roblist.Add(rival));
        GameServer.Answer<EnterLevelRes>(FortReply);
        try
        {
            BattleKit.NewPlayer(() => BattleKit.EnemyHead("actor/enemy/enemy1"));
            EngineLoop.SceneLoadRequested -= Scenes.Load;
            EngineLoop.SceneLoadRequested += Load;
            typeof(BaseManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            SaveManager.Instance.SavePlayerNetName("hero");
            Boards();
            PlayerDataManager player = PlayerDataManager.GetInstance();
            int gold = player.GoldMoney, diamonds = player.Diamonds, honor = (int)CurrencyManager.Instance.Honor;

            PVP_UI pvp = PvpScreen();
            MainFunc.m_currentMenu = pvp.gameObject;
            Press(pvp, "ModeSelectionPanel/BaseButton");
            StepUntil(() => Shown(pvp, "PvpPanel"));
            Press(pvp, "ModeSelectionPanel/BaseButton");
            StepUntil(() => BaseManager.Instance.BaseInfo != null && BaseManager.Instance.RobListData != null && BaseManager.Instance.RobberData != null);
            BaseUI screen = BaseScreen();
            screen.gameObject.SetActive(true);
            Transform row = screen.transform.Find("Panel/LogPanel/AttackScroll/grid").GetChild(0);
            Assert.Equal("rival", Text(row, "Name"));
            Press(row, "RobButton");
            StepUntil(() => EngineLoop.LoadedScene == "loading_PVP");
            BattleKit.WaitForScene(Fort);
            fight(BattleKit.Covered(Object.FindObjectOfType<GameController>().m_playerPrefab), gold, diamonds, honor);
        }
        finally
        {
            EngineLoop.SceneLoadRequested -= Load;
            EngineLoop.SceneLoadRequested += Scenes.Load;
            GameServer.Stop();
            // No robbery's mode left for a later test's boards outside a battle, no pause or mute for a later test.
            typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PauseGameManager.Instance().ResumeGame();
            AudioMusicManager.Mute(false);
        }
    }

    // The win board, the rob board and the card board as the art has them.
    static void Boards()
    {
        const string e = "endCounts/";
        LevelEndKit.Prefab<SucessBoardPvpManager>("battleui/SucessBoardPvpManager", e + "headCount:Text", e + "comboMax:Text",
            e + "goldImg/coin_value:Text", e + "honorImg/honor_value:Text", e + "Integral/IntegralNum:Text", e + "time/UseTimeNum:Text",
            e + "exp/ExpNum:Text", e + "DeductedNotice:Text", "exit:Button");
        LevelEndKit.Prefab<AudioSource>("battleui/SucessBoardPvpManager");
        LevelEndKit.Prefab<BaseRobSuccessBoard>("common/BaseRobSuccessBoard", "BaseRobSuccess/GoldNum:Text", "BaseRobSuccess/DiamondNum:Text",
            "BaseRobSuccess/HonorNum:Text", "BaseRobSuccess/CloseButton:Button");
        LevelEndKit.Prefab<FailBoardManager>("actor/common/resultFail", "gotoEquipButton:Button", "gotoWeaponButton:Button",
            "gotoShopButton:Button", "Effect", "shop", "exit");
        GameObject cards = Resources.Load("common/CardBoard") as GameObject;
        if (cards.GetComponentInChildren<CardBoard>() == null)
        {
            CardBoard(cards);
        }
    }

    // The rival's fort as the server sends it: its mode (the scene) and its two levels' config and rows, each table
    // packed as the client unpacks it; the battle, the attacker and the defender; the defender's factors at 1.
    static void FortReply(EnterLevelRes reply)
    {
        reply.battle_id = 7;
        reply.attack.uid = SaveManager.Instance.GetUID();
        reply.attack.name = "hero";
        reply.defend.uid = 9;
        reply.defend.name = "rival";
        reply.defend.power = 800;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            ProtoBuf.Serializer.Serialize(stream, new PVP_factor { enemy_item_demage = 1, enemy_atk_demage = 1, enemy_sniper_demage = 1,
                enemy_connon_demage = 1, enemy_defense = 1, enemy_hp = 1, enemy_connon_hp = 1, enemy_fort_hp = 1 });
            reply.level_config = System.Convert.ToBase64String(stream.ToArray());
        }
        reply.fortinfo.fort_num = 1;
        reply.fortinfo.fort_mode = Packed("// fort_mode\nID#scence#time\n1#" + Fort + "#180\n");
        reply.fortinfo.fort_level = Packed("// fort_level\nID#level_mode#player_move_point#player_pt#player_blindageHP#enemy_blindageHP#items_multiply\n"
            + "1#0#1|2|3#0#1000#800#1\n2#0#1|2|3#1#1000#800#1\n");
        reply.fortinfo.fort_level_all = Packed("// fort_level_all\nID#level#wave#enemy_ID#id#spawn_pos#attack_pos#spawn_delay#enemy_number#drop_id\n"
            + "1#1#1#1#1#1#1#0#0#-1\n2#2#1#1#2#2#2#0#0#-1\n");
    }

    static string Packed(string table)
    {
        return System.Convert.ToBase64String(Ionic.Zlib.ZlibStream.CompressBuffer(Encoding.UTF8.GetBytes(table)));
    }

    // The fort scene, which the host does not know: the bounty's layout, the player's point of the second level, the
    // scene's two bases and the HUD's mask.
    static void Load(string name)
    {
        if (name != Fort)
        {
            Scenes.Load(name);
            return;
        }
        Scenes.Bounty();
        new GameObject("player_obj1");
        Build(new GameObject("scene"), "pvpbase", "pvpbase2");
        GameObject mask = Build(new GameObject("BattleUI"), "Mask/MaskPanel:Image").transform.Find("Mask").gameObject;
        mask.transform.Find("MaskPanel").gameObject.AddComponent<CanvasGroup>();
        mask.AddComponent<BattleUIMask>();
    }

    // Each level's rifleman shot in the head once the player has taken cover, until the win board opens.
    static SucessBoardPvpManager Win(PlayerData player)
    {
        EnemyBornManager born = EnemyBornManager.Instance;
        Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
        Animator role = GameObject.Find("Police").GetComponent<Animator>();
        for (int f = 0; f < 3000 && boards.childCount == 0; f++)
        {
            EnemyModel enemy = born.GetEnemy(born.LevelData.get(0, "ID"));
            if (enemy != null && enemy.Loaded && !enemy.EnemyDead && role.GetInteger("State") != (int)GameDefine.RoleActionType.E_SceneRun)
            {
                BattleKit.ShootDown(player, enemy);
            }
            EngineLoop.Step();
        }
        return Assert.Single(boards.GetComponentsInChildren<SucessBoardPvpManager>());
    }
}
