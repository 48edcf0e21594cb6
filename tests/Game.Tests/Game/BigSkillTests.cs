using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The big-skill button (PlaySkills): shows how many avatar bombs (item 901) the bag holds; releasing the skill
// takes one from the bag and drops six bombs from 10 m up, a 3 x 2 grid of 4 m cells ahead of the player,
// one every 0.267 s.
public class BigSkillTests
{
    [Fact]
    public void SkillReleaseSpendsABombItemAndDropsSixBombsAheadOfThePlayer()
    {
        EngineLoop.Reset();
        bool guide = GuideSystem.m_isOpen;
        GuideSystem.m_isOpen = false;   // no guide: the button shows from the start
        ItemManager.instance.initItems();
        AddObjectManager.Instance.AddObjectByObjectInfo(ObjectInfo.ObjectInfos(EN_ObjectType.ObjectItem, 901, 2), 16);
        int bombs = ItemManager.instance.getItemNumById(901);
        Assert.True(bombs >= 2);

        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject prefab = new GameObject(ResoucesLoading.AVATAR_BOMB);
        prefab.SetActive(false);
        pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));

        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.HeroData1 = new HeroData();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);

        GameObject button = new GameObject("BigSkill");
        button.AddComponent<Button>();
        Text count = Scenes.Child(button, "BombNumText").AddComponent<Text>();
        button.AddComponent<PlaySkills>();
        EngineLoop.RunFrames(1);
        Assert.True(button.activeSelf);
        Assert.Equal(bombs.ToString(), count.text);

        GuideSystem.m_isOpen = guide;

        vp_GlobalEvent.Send("SkillAct");
        Assert.Equal((bombs - 1).ToString(), count.text);
        Assert.Equal(bombs - 1, ItemManager.instance.getItemNumById(901));
        List<Transform> Dropped() => pool.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.name.StartsWith(ResoucesLoading.AVATAR_BOMB)).ToList();
        EngineLoop.RunFrames(1);
        Assert.Single(Dropped());
        EngineLoop.RunFrames(60);
        Vector3[] expected =
        {
            new Vector3(-4f, 10f, 6f), new Vector3(-4f, 10f, 2f), new Vector3(0f, 10f, 6f),
            new Vector3(0f, 10f, 2f), new Vector3(4f, 10f, 6f), new Vector3(4f, 10f, 2f),
        };
        Assert.Equal(expected, Dropped().Select(t => t.position).OrderBy(p => p.x).ThenByDescending(p => p.z));
    }
}
