using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The character shop panel (CharacterBuyPanel): shows the hero.txt name, text and extras of the hero on show, a buy
// button for a hero not owned (its hero_product goes to the SDK, unpaid), and once the payment succeeds the hero of
// that product is saved as owned and in use; the arrows cycle the heroes and equip saves the one on show.
public class CharacterBuyPanelTests
{
    [Fact]
    public void BuyGoesUnpaidPaymentGivesTheHeroAndEquipSavesIt()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteKey("HaveRole303");
        SaveManager.Instance.SaveRole(301);
        GameObject go = Build(new GameObject("CharacterBuy"), "CharacterInfoBoard/infoTitle:Text", "CharacterInfoBoard/InfoText:Text",
            "CharacterInfoBoard/AttributeText:Text", "LeftButton:Button", "RightButton:Button", "CharacterInfoBoard/BuyButton:Button",
            "CharacterInfoBoard/EquipButton:Button", "CharacterInfoBoard/Equipped");
        CharacterBuyPanel panel = go.AddComponent<CharacterBuyPanel>();
        panel.m_curIndex = HeroData.GetHeroPossessionList().Count - 1;
        panel.m_curShowID = HeroData.GetHeroPossessionList()[panel.m_curIndex].Id;
        panel.RefreshCharacterInfo();
        Assert.Equal(303, (int)panel.m_curShowID);
        Assert.Equal("Yue Girl", Text(panel, "CharacterInfoBoard/infoTitle"));
        Assert.Equal("Calm under fire, she finds more loot", Text(panel, "CharacterInfoBoard/InfoText"));
        Assert.Equal("HP 1200\nCrit 6%\nDefence 5%", Text(panel, "CharacterInfoBoard/AttributeText"));
        Assert.True(Shown(panel, "CharacterInfoBoard/BuyButton"));
        Assert.False(Shown(panel, "CharacterInfoBoard/EquipButton"));

        Press(panel, "CharacterInfoBoard/BuyButton");
        Assert.Equal(BuyManager.EN_KindType.e_YueGirl, BuyManager.GetInstance().CurBuyKindType);
        Assert.False(SaveManager.Instance.HaveRole(303));
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_YueGirl, EN_PAYSTATE.Sucessed);
        Assert.True(SaveManager.Instance.HaveRole(303));
        Assert.Equal(303, SaveManager.Instance.LoadRole());
        Assert.False(Shown(panel, "CharacterInfoBoard/BuyButton"));
        Assert.True(Shown(panel, "CharacterInfoBoard/Equipped"));

        Press(panel, "LeftButton");
        Assert.Equal(301, (int)panel.m_curShowID);
        Assert.Equal("Wolf", Text(panel, "CharacterInfoBoard/infoTitle"));
        Assert.True(Shown(panel, "CharacterInfoBoard/EquipButton"));
        Press(panel, "CharacterInfoBoard/EquipButton");
        Assert.Equal(301, SaveManager.Instance.LoadRole());
        Assert.True(Shown(panel, "CharacterInfoBoard/Equipped"));
        Assert.False(Shown(panel, "CharacterInfoBoard/EquipButton"));
    }
}
