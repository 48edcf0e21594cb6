using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The weapon skill button (SkillRelease) takes the equipped weapon's skill (from the battle's skill list, else made
// from the weapon's skill id and level) with its saved cooldown. A press asks for a target ("skill release click")
// only while the skill is ready; a release starts the skill's cooldown (SkillPromote skill_CD), counted down with the
// battle clock on the progress ring; "skill CD" answers the time left.
public class SkillReleaseTests
{
    [Fact]
    public void ReleasedSkillCoolsDownAndIgnoresPressesMeanwhile()
    {
        EngineLoop.Reset();
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.P_weapondata = new P_WeaponData[0];
        data.WeaponData = new HeroWeaponData();
        data.WeaponData.skillID = 1;
        data.WeaponData.skillLevel = 2;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        new GameObject("Main Camera");
        new GameObject("SkillManager").AddComponent<SkillManager>();
        GameObject go = new GameObject("skill");
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Scenes.Child(go, "iconImage").AddComponent<Image>();
        Image ring = Scenes.Child(go, "item_progress").AddComponent<Image>();
        go.AddComponent<SkillRelease>();
        int asks = 0;
        vp_GlobalEvent<MessageType, object>.Register("GlobalMessageType", (type, arg) => asks += type == MessageType.MSG_SKILLRELEASECLICK ? 1 : 0);
        EngineLoop.Step();
        Assert.True(go.activeSelf);
        Assert.Equal(0f, ring.fillAmount);

        button.onClick.Invoke();
        Assert.Equal(1, asks);
        vp_GlobalEvent.Send("SkillReleaseMSG");
        Assert.Equal(9f, vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD));
        EngineLoop.RunFrames(30);
        Assert.Equal(8f, vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD), 3);
        Assert.Equal(8f / 9f, ring.fillAmount, 3);
        button.onClick.Invoke();
        Assert.Equal(1, asks);
    }
}
