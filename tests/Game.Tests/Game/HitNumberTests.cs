using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A hit on an enemy (HitHand): the damage pops up as a number 1 m from the hit point towards the camera, sized by
// the enemy's distance, coloured by the hit kind (orange: crit), fading in and gone after a second; a soldier who was
// aiming drops into his hurt state (7), remembering the state he left and the hit kind.
public class HitNumberTests
{
    [Fact]
    public void HitShowsItsDamageNumberAndHurtsTheAimingSoldier()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        AiKit.Pools();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        GameObject prefab = new GameObject(ResoucesLoading.ENEMY_BLOOD);
        prefab.SetActive(false);
        Scenes.Child(prefab, "Blood").AddComponent<Text>();
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));

        EnemyModel enemy = AiKit.Enemy(1);
        enemy.transform.position = new Vector3(0f, 0f, 20f);
        enemy.gameObject.AddComponent<HitHand>();
        AiKit.Declare(enemy, "m_aiState", new SharedInt { Value = 1 });
        AiKit.Declare(enemy, "m_lastAiState", new SharedInt());
        AiKit.Declare(enemy, "m_hit", new SharedInt());
        EngineLoop.RunFrames(1);

        vp_TargetEvent<int, float, Vector3>.Send(enemy.gameObject, EventName.PLAYERHITENEMY, 1, 57.8f, new Vector3(0f, 1f, 20f));
        Transform blood = pool.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.ENEMY_BLOOD));
        Text number = blood.Find("Blood").GetComponent<Text>();
        Assert.Equal("57", number.text);
        Assert.Equal(new Color(0.9764706f, 0.5647059f, 0f, 0f), number.color);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1f), blood.localScale);
        Assert.True(Vector3.Distance(new Vector3(0f, 1f, 19f), blood.position) < 0.06f);
        Assert.Equal(7, AiKit.Var(enemy, "m_aiState"));
        Assert.Equal(1, AiKit.Var(enemy, "m_lastAiState"));
        Assert.Equal(1, AiKit.Var(enemy, "m_hit"));
        EngineLoop.RunFrames(12);
        Assert.Equal(1f, number.color.a, 2);
        EngineLoop.RunFrames(25);
        Assert.False(blood.gameObject.activeSelf);
    }
}
