using UnityEngine;
using UnityEngine.UI;
using Xunit;

// An enemy's name plate (NamePlate on the "actor/common/EnemyPlate" the enemy makes at start): it shows the enemy's
// name and level and rides 0.55 m above its head; a healthy enemy not aimed at shows only its kind's icon, an aimed
// or nearly dead one (15 % HP) the plate, whose blood bar follows the HP left; a dead one shows neither.
public class NamePlateTests
{
    [Fact]
    public void PlateShowsTheEnemyAndSwitchesWithAimAndHp()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameModeManager.GameMode = (int)GameModeManager.E_MODE.NORMAL;
        GameObject prefab = Resources.Load<GameObject>("actor/common/EnemyPlate");
        Scenes.Child(prefab, "namePlate/Panel/name").AddComponent<Text>();
        Scenes.Child(prefab, "namePlate/Panel/level").AddComponent<Text>();
        Scenes.Child(prefab, "namePlate/Panel/blood").AddComponent<Image>();
        Scenes.Child(prefab, "namePlate/EiconbgPanel/eicon2").SetActive(false);
        Scenes.Child(prefab, "EiconbgCav/EiconbgPanel/eicon2").SetActive(false);
        prefab.AddComponent<NamePlate>();

        EnemyModel enemy = AiKit.Enemy(2);
        enemy.transform.Find("head").localPosition = new Vector3(0f, 1.7f, 0f);
        enemy.enemy_name = "Sniper";
        enemy.enemy_LV = "3";
        enemy.enemy_HP = 100f;
        enemy.Enemy_CurrentHp = 100f;
        enemy.Loaded = true;
        EngineLoop.RunFrames(4);
        Transform plate = enemy.m_namep;
        GameObject namePlate = plate.Find("namePlate").gameObject, icon = plate.Find("EiconbgCav").gameObject;
        Assert.Equal("Sniper", namePlate.transform.Find("Panel/name").GetComponent<Text>().text);
        Assert.Equal("等级3", namePlate.transform.Find("Panel/level").GetComponent<Text>().text);
        Assert.Equal(new Vector3(0f, 2.25f, 0f), plate.position);
        Assert.True(icon.activeSelf);
        Assert.True(icon.transform.Find("EiconbgPanel/eicon2").gameObject.activeSelf);
        Assert.False(namePlate.activeSelf);

        vp_TargetEvent<int>.Send(enemy.gameObject, EventName.SIGHTENEMY, 1);
        EngineLoop.RunFrames(4);
        Assert.True(namePlate.activeSelf);
        Assert.False(icon.activeSelf);
        enemy.Enemy_CurrentHp = 40f;
        Assert.Equal(0.4f, namePlate.transform.Find("Panel/blood").GetComponent<Image>().fillAmount, 3);

        vp_TargetEvent<int>.Send(enemy.gameObject, EventName.SIGHTENEMY, 0);
        EngineLoop.RunFrames(4);
        Assert.False(namePlate.activeSelf);
        enemy.Enemy_CurrentHp = 10f;
        EngineLoop.RunFrames(4);
        Assert.True(namePlate.activeSelf);
        enemy.Enemy_CurrentHp = 0f;
        EngineLoop.RunFrames(4);
        Assert.False(namePlate.activeSelf);
        Assert.False(icon.activeSelf);
    }
}
