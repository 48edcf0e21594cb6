using System.Collections.Generic;
using pvp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The summer lucky wheel (LuckTurn) shows the wheel cards left and the rule, and the server's jackpots in its prize
// slots (as many as there are slots: name, icon sized by the prize type); with no jackpots every slot is hidden.
public class LuckTurnTests
{
    static JackpotGoodsInfo Prize(string name, EN_ObjectType type)
    {
        return new JackpotGoodsInfo { goods_name = name, goods_type = (int)type, pic_id = "pic_" + name };
    }

    [Fact]
    public void WheelShowsTheJackpotsInItsSlotsAndTheCardsLeft()
    {
        EngineLoop.Reset();
        SaveManager.Instance.saveTurnChange(2);
        SummerhappyMag mag = SummerhappyMag.Internals;
        mag.m_RuleText = new GameObject("rule").AddComponent<Text>();
        mag.TurntableActiveInfo = new TurntableActiveInfo { rule = "spin daily" };
        foreach (EN_ObjectType type in new[] { EN_ObjectType.ObjectDiamond, EN_ObjectType.ObjectWeapen, EN_ObjectType.ObjectGold })
        {
            mag.TurntableActiveInfo.jockpots.Add(Prize(type.ToString(), type));
        }
        GameObject go = new GameObject("LuckTurn");
        go.SetActive(false);
        Text cards = Scenes.Child(go, "TurnchangeText").AddComponent<Text>();
        Scenes.Child(go, "Gird/turn").AddComponent<Button>();
        Scenes.Child(go, "prizeShow");
        LuckTurn wheel = go.AddComponent<LuckTurn>();
        wheel.m_showPrizeTextList = new List<Text>();
        wheel.m_showPrizeImgList = new List<Image>();
        for (int i = 0; i < 2; i++)
        {
            wheel.m_showPrizeTextList.Add(Scenes.Child(go, "prizeShow/name" + i).AddComponent<Text>());
            wheel.m_showPrizeImgList.Add(Scenes.Child(go, "prizeShow/icon" + i).AddComponent<Image>());
        }
        go.SetActive(true);

        Assert.Equal("2", cards.text);
        Assert.Equal("spin daily", mag.m_RuleText.text);
        Assert.Equal("ObjectDiamond", wheel.m_showPrizeTextList[0].text);
        Assert.Equal("ObjectWeapen", wheel.m_showPrizeTextList[1].text);
        Assert.Equal(Vector3.one * 0.6f, wheel.m_showPrizeImgList[0].transform.localScale);
        Assert.Equal(Vector3.one * 0.3f, wheel.m_showPrizeImgList[1].transform.localScale);

        mag.TurntableActiveInfo = new TurntableActiveInfo();
        go.SetActive(false);
        go.SetActive(true);
        Assert.False(wheel.m_showPrizeTextList[0].gameObject.activeSelf);
        Assert.False(wheel.m_showPrizeImgList[1].gameObject.activeSelf);
        SaveManager.Instance.saveTurnChange(0);
    }
}
