using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bomber plants a bomb at its body with a countdown over its head (its item power in seconds): the bomb flashes
// from the start; at zero it blows up everything (1,000,000 damage), the player cannot revive and a second later the
// game is lost; if the bomber dies first, the bomb and its countdown go away.
public class PlantBombTaskTests
{
    static EnemyModel Bomber(string name, Vector3 at)
    {
        EnemyModel bomber = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.BUST, name);
        bomber.transform.position = at;
        bomber.Item_power = 3f;
        AiKit.Run(bomber, new PlantBomb());
        bomber.GetComponent<BehaviorTree>().DisableBehavior();
        EngineLoop.Step();
        return bomber;
    }

    [Fact]
    public void BombBlowsUpAtZeroUnlessTheBomberDiesFirst()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        CountDownCtrl.Instance.CloseAll();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0f, 1f, -10f);
        GameObject view = Resources.Load<GameObject>("actor/common/CountDownView");
        view.AddComponent<AudioSource>();
        Scenes.Child(view, "Time/SliderImage").AddComponent<Image>();
        Scenes.Child(view, "Time/NumText").AddComponent<Text>();
        view.AddComponent<CountDownView>();
        GameObject bombPrefab = Resources.Load<GameObject>("actor/common/Bomb");
        Scenes.Child(bombPrefab, "Flash");
        bombPrefab.AddComponent<BombModel>();
        int noReborn = 0;
        EnemyModel lost = null;
        vp_GlobalEvent.Register(EventName.NO_REBORN, () => noReborn++);
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, e => lost = e);

        EnemyModel bomber = Bomber("bomber", new Vector3(2f, 0f, 5f));
        BombModel bomb = Object.FindObjectOfType<BombModel>();
        Assert.Equal(new Vector3(2f, 0f, 5f), bomb.transform.position);
        Assert.True(bomb.transform.Find("Flash").gameObject.activeSelf);
        float damage = 0f;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Register(bomb.gameObject, EventName.EXPLOSION_CREATE, (type, item) =>
        {
            Assert.Equal(DamageInfo.DamageType.AllExplosion, type);
            damage = item.Item_damage_lower;
        });
        Text number = Object.FindObjectOfType<CountDownView>().transform.Find("Time/NumText").GetComponent<Text>();
        Assert.Equal("3", number.text);
        Assert.Equal(new Vector3(2f, 1.2f, 5f), number.transform.parent.parent.position);
        EngineLoop.RunFrames(80);
        Assert.Equal(0f, damage);
        Assert.Equal(0, noReborn);
        EngineLoop.RunFrames(15);
        Assert.Equal(1000000f, damage);
        Assert.Equal(1, noReborn);
        Assert.Null(lost);
        EngineLoop.RunFrames(32);
        Assert.Same(bomber, lost);

        EnemyModel killed = Bomber("killed", new Vector3(-2f, 0f, 5f));
        GameObject second = System.Array.Find(Object.FindObjectsOfType<BombModel>(), b => b.transform.position.x < 0f).gameObject;
        vp_TargetEvent<EnemyModel>.Send(killed, EventName.ENEMYDEAD, killed);
        Assert.False(second.activeSelf);
        EngineLoop.RunFrames(100);
        Assert.Equal(1, noReborn);
        CountDownCtrl.Instance.CloseAll();
    }
}
