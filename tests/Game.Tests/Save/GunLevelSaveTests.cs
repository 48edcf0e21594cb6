using UnityEngine;
using Xunit;

// A gun's level (GunLevelManager, as the level-up screen raises it) is saved and read again by the start.
public class GunLevelSaveTests
{
    [Fact]
    public void AGunUpgradedTwiceIsTwoLevelsUpAfterARestart()
    {
        EngineLoop.Reset();
        SaveKit.Restart();
        int level = WeaponDataManager.instance.GetParts(1101).m_gunLevel;
        Assert.Equal(1, level);
        for (int i = 0; i < 2; i++)
        {
            GunLevelManager.Instance.SetGunLevel("1101_3", GunLevelManager.Instance.GetGunLevelData("1101_3").Level + 1);
        }
        Assert.Equal(level + 2, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);

        SaveKit.Restart();
        Assert.Equal(level + 2, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
        Assert.Equal(level + 2, (int)GunLevelManager.Instance.GetGunLevelData("1101_3").Level);
    }
}
