using Xunit;

// A weapon skill at a level joins its tables: name from SkillConfig, damage and cool-down from the
// "<skill>_<level>" row of SkillPromote, sounds from SkillResources and its buff from BuffConfig.
public class SkillInfoTests
{
    [Fact]
    public void ASkillLevelReadsItsPromoteRowAndItsBuff()
    {
        UnityEngine.EngineLoop.Reset();
        SkillInfo skill = new SkillInfo(1, 2);
        Assert.Equal("Grenade Burst", skill.m_skill_name);
        Assert.Equal(150, (int)skill.m_skill_damage);
        Assert.Equal(9f, (float)skill.m_skill_CD);
        Assert.Equal(11001, (int)skill.m_skill_buffID);
        Assert.Equal("hit_body", skill.mres_Hit_body_sound);
        Assert.Equal("burn", skill.mbf_describe);
        Assert.Equal(20f, (float)skill.mbf_damage);
        Assert.Equal(3f, (float)skill.mbf_duration);
    }
}
