using UnityEngine;
using Xunit;
using static GameDefine;

// Weapon skills in battle (SkillManager): at start it lists the skills of the player's weapons (their saved skill
// data, skill id from wpnConfig); a skill's cooldown set on use counts down with the battle clock, stops at zero,
// and stands still once the game is over.
public class SkillCooldownTests
{
    [Fact]
    public void SkillCooldownCountsDownUntilTheGameIsOver()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        SkillData skill = SkillDataManager.Instance.AddSkill(2);
        Assert.Equal(2, (int)skill.SkillID);
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.P_weapondata = new[] { new P_WeaponData { m_weaponID = 2, m_UniqueID = skill.UniqueID } };
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        new GameObject("Main Camera");
        SkillManager skills = new GameObject("SkillManager").AddComponent<SkillManager>();
        EngineLoop.RunFrames(1);

        SkillInfo info = skills.GetSkillinfoByList(2);
        Assert.Equal((int)skill.UniqueID, (int)info.m_skill_UniqueID);
        Assert.Null(skills.GetSkillinfoByList(1));
        Assert.False(skills.SetSkillinfoCDTime(1, 2f));
        Assert.True(skills.SetSkillinfoCDTime(2, 2f));
        EngineLoop.RunFrames(30);
        Assert.Equal(1f, (float)info.m_skill_CDTime, 2);
        EngineLoop.RunFrames(40);
        Assert.True((float)info.m_skill_CDTime <= 0f && (float)info.m_skill_CDTime > -0.05f);

        skills.SetSkillinfoCDTime(2, 2f);
        PlayerDataManager.GetInstance().m_IsGameOver = true;
        EngineLoop.RunFrames(30);
        Assert.Equal(2f, (float)info.m_skill_CDTime);
        PlayerDataManager.GetInstance().m_IsGameOver = false;
    }
}
