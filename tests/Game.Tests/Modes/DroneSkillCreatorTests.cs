using System.Reflection;
using UnityEngine;
using Xunit;

// The drone's active skill (DroneSkill_Creator.unfold): one missile per active enemy of the battle leaves the player
// for that enemy, with the damage of the equipped drone's skill (uac_skill_active_step x drone level); the
// missile's own flight is in Game/DroneSkillTests.
public class DroneSkillCreatorTests
{
    [Fact]
    public void OneMissilePerActiveEnemyLeavesThePlayerWithTheDroneSkillDamage()
    {
        EnemyBornManager born = BattleKit.Battle();
        BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(62);
        Assert.Equal(2, born.GetActiveEnemys().Count);
        SaveManager.Instance.SaveCurDrone(201);
        SaveManager.Instance.SaveDroneData(201, 3);

        GameObject skill = new GameObject("DroneSkill");
        GameObject effect = Scenes.Child(skill, "ef_DroneSkill_Attace");
        effect.SetActive(false);
        Scenes.Child(effect, "ef_wurenji_zidan");
        Scenes.Child(effect, "ef_zhanlanwurenji");
        effect.AddComponent<DroneSkill_AttaceAll>();
        born.transform.position = new Vector3(1f, 1f, 1f);
        DroneSkill_Creator creator = skill.AddComponent<DroneSkill_Creator>();
        creator.unfold(born.transform);

        DroneSkill_AttaceAll[] missiles = born.GetComponentsInChildren<DroneSkill_AttaceAll>();
        Assert.Equal(2, missiles.Length);
        DroneSkill_AttaceAll missile = missiles[0];
        Assert.Equal(new Vector3(1f, 1f, 1f), missile.transform.position);
        object damage = typeof(DroneSkill_AttaceAll).GetField("m_damage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(missile);
        Assert.Equal(75f, (float)(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)damage, 4);   // the Hunter's missile strike: 25 a level
        EngineLoop.RunFrames(17);
        Assert.True(Vector3.Distance(new Vector3(1f, 1f, 11f), missile.transform.position) < 0.2f);
        Assert.True(missile.transform.Find("ef_zhanlanwurenji").gameObject.activeSelf);
    }
}
