using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A survival robot's gun: its set-up draws wpn_all_ID "71<L>0<s>001" (L 1..3, s 1..9), takes its attack from the
// "<gun>_9" rows of wpn_star and wpn_promote of gun "1<L>0<s>" (wpnConfig's type) and loads its weapon from wpn_up.
public class SurvivalRobotGunTests
{
    // The first survival scene's robot, set up again by its own SetData under seeds until it has drawn all 27 guns.
    [Fact]
    public void EveryGunASurvivalRobotDrawsGivesItAnAttackAndALoadedWeapon()
    {
        EnemyModel robot = SurvivalBattleTests.Battle().GetPubgenEnemy()[0];
        HashSet<string> drawn = new HashSet<string>();
        for (int seed = 0; seed < 1000 && drawn.Count < 27; seed++)
        {
            Random.InitState(seed);
            robot.SetData(robot.enemy_ID);
            drawn.Add(robot.RobotData.m_weaponID);
            Assert.True(robot.RobotData.m_attack > 0f, robot.RobotData.m_weaponID);
            Assert.Equal(int.Parse(((string)robot.RobotData.m_weaponID).Substring(1, 4)), (int)robot.WeaponData.wpn_ID);
            Assert.True(robot.WeaponData.Weapon_magazine_size > 0f && robot.WeaponData.Weapon_fire_rate > 0f);
        }
        Assert.Equal(27, drawn.Count);
    }
}
