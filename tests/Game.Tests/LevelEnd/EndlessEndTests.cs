using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The endless battle: a new player's first battle from the endless rank screen (RankUI) loads PlayScene_Base, whose
// spawn manager places level 1's rows of endless_level_all once the player has reached his cover; a kill shot in the
// head scores its enemy's points. The enemies' shots empty the player's HP, his death clip ends in the revive offer,
// and its decline opens the endless board (SucessBoardManager2) in the scene UI with the score, saved as best score.
public class EndlessEndTests
{
    [Fact]
    public void TheEndlessBattlePlacesItsWaveAndTheDeathOpensItsBoardWithTheSavedScore()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            BattleKit.NewPlayer(Art);
            LevelEndKit.Prefab<SucessBoardManager2>("battleui/SucessBoardManager2", "endCounts/allCount:Text", "endCounts/headCount:Text",
                "endCounts/comboMax:Text", "endCounts/vipPercent:Text", "passImg/goldImg/coin_value:Text", "passImg/diamondImg/diamond_value:Text",
                "passImg/goldImg/goldPercent/vipValue:Text", "passImg/diamondImg/dimondPercent/vipValue:Text", "ok:Button", "repeat:Button",
                "sucess_ScrollP/sucess_ScrollZ", "Amin").AddComponent<AudioSource>();
            RebornPrefab();
            RoleArt();
            // A player who has not played the endless mode yet: no best wave or score saved.
            PlayerPrefs.DeleteKey("maxInfiniteMaxWave");
            PlayerPrefs.DeleteKey("maxInfiniteMaxScore");

            RankUI rank = RankScreenTests.Open();
            Assert.True(Shown(rank, "root/notice/firstBattleButton"));
            Press(rank, "root/notice/firstBattleButton");
            BattleKit.WaitForScene("PlayScene_Base");
            PlayerData player = BattleKit.Covered(GameObject.Find("Player"));
            BattleKit.KillBadges();
            Hud();
            new GameObject("EndlessCalculation").AddComponent<EndlessCalculation>();
            EnemyBornManager born = EnemyBornManager.Instance;
            bool arrived = false;
            vp_GlobalCallback arrival = () => arrived = true;
            vp_GlobalEvent.Register(EventName.PLAYER_FIRST_ARRIVED, arrival);
            EnemyModel enemy = null;
            for (int f = 0; f < 600 && (enemy == null || !enemy.Loaded); f++)
            {
                EngineLoop.Step();
                Assert.True(arrived || !born.GetEnemAll().Exists(e => e.Loaded));
                enemy = born.GetEnemy(born.LevelData.get(0, "ID"));
            }
            vp_GlobalEvent.Unregister(EventName.PLAYER_FIRST_ARRIVED, arrival);
            Assert.True(arrived);
            Assert.True(enemy.Loaded);
            Assert.Equal("1", born.LevelData.get(0, "level"));

            BattleKit.ShootDown(player, enemy);
            int score = (int)EndlessCalculation.Instance.TotalScore;
            Assert.True(score > 0);

            EnemyModel shooter = born.GetEnemy(born.LevelData.get(1, "ID"));
            for (int f = 0; f < 600 && !shooter.Loaded; f++)
            {
                EngineLoop.Step();
            }
            for (int i = 0; i < 1000 && player.Hero_CurHP > 0; i++)
            {
                BattleKit.HitScan(ResoucesLoading.ENEMY_BULLET, shooter, shooter.transform.position, player.transform);
            }
            ReBornManager reborn = null;
            for (int f = 0; f < 300 && reborn == null; f++)
            {
                EngineLoop.Step();
                reborn = Object.FindObjectOfType<ReBornManager>();
            }
            Assert.NotNull(reborn);
            // The offer's close button declines it (ClickButton(0)), as the prefab wires it.
            Button decline = reborn.transform.Find("PanelBg/ImageBg/ButtonClose").GetComponent<Button>();
            decline.onClick.AddListener(() => reborn.ClickButton(0));
            decline.onClick.Invoke();
            EngineLoop.Step();

            Transform boards = born.m_sceneUI.transform.Find("Canvas/resultSucess");
            SucessBoardManager2 board = Assert.Single(boards.GetComponentsInChildren<SucessBoardManager2>());
            Assert.Equal(score.ToString(), Text(board, "endCounts/allCount"));
            Assert.Equal(score, SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite"));
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // The endless soldiers (endless_level_all's enemy 1).
    static void Art()
    {
        BattleKit.EnemyHead("actor/enemy/enemy1");
    }

    // The player's role as the art has it beside what the battle kit gives it: head and body colliders on the player's
    // layer with their damage target (PlayerDamage), and the death clip whose end offers the revive.
    static void RoleArt()
    {
        GameObject police = Resources.Load("actor/player/Police_" + HeroData.GetHeroResourceId(SaveManager.Instance.LoadRole())) as GameObject;
        police.layer = Layers.Police;
        Scenes.Child(police, "head").AddComponent<HitPoint>();
        Scenes.Child(police, "body").AddComponent<BodyPoint>();
        foreach (Transform part in police.transform.Cast<Transform>().Where(p => p.name == "head" || p.name == "body"))
        {
            part.gameObject.layer = Layers.Police;
            part.gameObject.AddComponent<BoxCollider>();
        }
        police.AddComponent<PlayerDamage>();
        AnimationClip dead = new AnimationClip { name = GameDefine.m_ActionDir[GameDefine.RoleActionType.E_Dead] };
        dead.AddEvent(new AnimationEvent { functionName = "AniEventDieEnd", time = Animator.StateLength });
        RuntimeAnimatorController controller = police.GetComponent<Animator>().runtimeAnimatorController;
        controller.animationClips = controller.animationClips.Append(dead).ToArray();
    }

    // The revive offer (common/ReBornPresent) with its decline button.
    static void RebornPrefab()
    {
        GameObject prefab = Resources.Load("common/ReBornPresent") as GameObject;
        if (prefab.GetComponentInChildren<ReBornManager>() == null)
        {
            GameObject board = UiKit.Build(Scenes.Child(prefab, "ReBorn"), "PanelBg/ImageBg/rebornClock/clockTime:Text", "PanelBg/ImageBg/ButtonReborn:Button",
                "PanelBg/ImageBg/ButtonFirstReborn:Button", "PanelBg/ImageBg/ButtonClose:Button", "PanelBg/ImageBg/curebag/TextIntro:Text");
            board.AddComponent<ReBornManager>();
        }
    }

    // The HUD's controls and its HP bar (HPProgressUpdate), whose empty bar ends the player.
    static void Hud()
    {
        HudKit.Controls(GameObject.Find("joyStickControl"));
        new GameObject("hpProgressText").AddComponent<Text>();
        GameObject bar = new GameObject("hpProgress");
        bar.AddComponent<Image>();
        bar.AddComponent<HPProgressUpdate>();
    }
}
