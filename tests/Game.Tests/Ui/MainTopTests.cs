using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu's top bar shows the player's gold, diamonds, level and experience, refreshes them when the player's
// data changes, and shows the back-button hint on its event.
public class MainTopTests
{
    [Fact]
    public void TopBarShowsThePlayersMoneyAndRefreshesOnChange()
    {
        EngineLoop.Reset();
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.initPlayerData();
        const string p = "PanelTop/";
        GameObject root = UiKit.Build(new GameObject("MainUiTop"), p + "BackBtn/backHand", p + "BackBtnImage:Image", p + "Energy/TextVit:Text",
            p + "Gold/TextGold:Text", p + "Diamon/TextDiamond:Text", p + "Honor/TextVit:Text", p + "TextLvl:Text", p + "ImagePlayerExp:Image",
            p + "Energy/timeText:Text", p + "Energy/timeSlider/Foreground:Image", p + "VipIco");
        var top = root.AddComponent<MainUiTop>();
        EngineLoop.Step();
        Assert.Equal(player.GoldMoney.ToString(), UiKit.Text(top, p + "Gold/TextGold"));
        Assert.Equal(player.Diamonds.ToString(), UiKit.Text(top, p + "Diamon/TextDiamond"));
        Assert.Equal(player.GetPlayerLevel().ToString(), UiKit.Text(top, p + "TextLvl"));
        Assert.Equal((int)player.m_playerData.hero_cur_EXP / (float)player.m_playerData.hero_MaxEXP,
            root.transform.Find(p + "ImagePlayerExp").GetComponent<Image>().fillAmount);
        int before = player.GoldMoney;
        var gold = new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectId = 9999, objectNum = 250 };
        AddObjectManager.Instance.AddObjectByObjectInfo(gold, 1);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        Assert.Equal((before + 250).ToString(), UiKit.Text(top, p + "Gold/TextGold"));
        Assert.False(root.transform.Find(p + "BackBtn/backHand").gameObject.activeSelf);
        vp_GlobalEvent<bool>.Send(EventName.UPDATE_BACK_HAND, true);
        Assert.True(root.transform.Find(p + "BackBtn/backHand").gameObject.activeSelf);
        Object.DestroyImmediate(root);
    }
}
