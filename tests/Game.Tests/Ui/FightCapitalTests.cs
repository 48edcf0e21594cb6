using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The fighting-power label of the main menu: it shows the player's fighting power (weapons' combat); when the power
// changes it shows the up (or down) arrow and rolls the number to the new power in steps that shrink with the
// distance left (50, 5, 1), then hides the arrow.
public class FightCapitalTests
{
    static Sprite NewSprite() => Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);

    [Fact]
    public void PowerChangeRollsTheNumberWithItsArrow()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        HeroWeaponData[] weapons = PlayerDataManager.GetInstance().m_weaponData;
        HeroWeaponData first = weapons[0];
        try
        {
            weapons[0] = new HeroWeaponData { wpn_ID = 1101, Weapon_all_combat = 1000 };
            int power = PVP_PublicMethod.GetFightCapital();
            GameObject go = new GameObject("FightCapital");
            Scenes.Child(go, "valueNum").AddComponent<Text>();
            Image arrow = Scenes.Child(go, "fightStatus").AddComponent<Image>();
            arrow.gameObject.SetActive(false);
            var label = go.AddComponent<FightCapitalManager>();
            label.m_addPic = NewSprite();
            label.m_minPic = NewSprite();
            EngineLoop.Step();
            Text value = go.transform.Find("valueNum").GetComponent<Text>();
            Assert.Equal(power.ToString(), value.text);

            weapons[0].Weapon_all_combat = 1150;
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
            Assert.True(arrow.gameObject.activeSelf);
            Assert.Same(label.m_addPic, arrow.sprite);
            EngineLoop.RunFrames(1);
            Assert.InRange(int.Parse(value.text), power + 1, power + 149);
            EngineLoop.RunFrames(60);
            Assert.Equal((power + 150).ToString(), value.text);
            Assert.False(arrow.gameObject.activeSelf);

            weapons[0].Weapon_all_combat = 1147;
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
            Assert.Same(label.m_minPic, arrow.sprite);
            EngineLoop.RunFrames(15);
            Assert.Equal((power + 147).ToString(), value.text);
            Assert.False(arrow.gameObject.activeSelf);
        }
        finally
        {
            weapons[0] = first;
        }
    }
}
