using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The special-ammo button (SpecialBulletButtonPress) with the weapon's special clip (SpecialBulletItem, read from
// item_special_bullet by weapon id): it shows the clips owned; a press loads special ammo (RELOADSPECIALCLIP true,
// RELOADCLIP 1) and the reload spends a clip for a full magazine; the last special round switches back to common
// ammo, and a press with no rounds and no clips buys the clip pack with gold (buy board switched off).
public class HudSpecialBulletTests
{
    [Fact]
    public void SpecialClipLoadsShootsOutAndIsBoughtAgain()
    {
        EngineLoop.Reset();
        bool guide = FunctionSwitch.m_isGuide;
        FunctionSwitch.m_isGuide = false;
        using HudKit hud = new HudKit(false);
        try
        {
            SpecialBulletItem clip = new SpecialBulletItem(2);
            Assert.Equal(2, (int)clip.item_ID);
            Assert.Equal(3, (int)clip.item_number);
            Assert.Equal(500f, (float)clip.item_price);
            Assert.Equal("Each round pierces armour for 50 more damage", clip.item_word);
            hud.Data.WeaponData.BulletItem = clip;
            ItemManager.instance.SetItemNum(2, 1);
            PlayerDataManager.GetInstance().IsPopBuyUI = false;
            List<bool> special = hud.Log<bool>(EventName.RELOADSPECIALCLIP);
            List<int> reloads = hud.Log<int>(EventName.RELOADCLIP);
            new GameObject("CostText").AddComponent<Text>();
            GameObject go = hud.Button("specialBullet");
            Scenes.Child(go, "SelectImage").AddComponent<Image>();
            Text clips = Scenes.Child(go, "bulletClipNum").AddComponent<Text>();
            SpecialBulletButtonPress button = go.AddComponent<SpecialBulletButtonPress>();
            EngineLoop.Step();
            Assert.Equal("1", clips.text);
            Assert.True(go.GetComponent<Button>().interactable);

            button.OnPointerClick(null);
            Assert.Equal(new[] { true }, special);
            Assert.Equal(new[] { 1 }, reloads);
            Assert.False(go.GetComponent<Button>().interactable);
            vp_GlobalEvent<int>.Send(EventName.UIADDBULLET, 1);
            EngineLoop.RunFrames(62);
            Assert.Equal(30, (int)button.CurBulletnum);
            Assert.Equal("0", clips.text);
            Assert.Equal(0, ItemManager.instance.getItemNumById(2));

            hud.Data.WeaponData.m_IsLoadSpecialBullet = true;
            for (int i = 0; i < 30; i++) button.Shoot();
            Assert.Equal(0, (int)button.CurBulletnum);
            Assert.Equal(new[] { true, false }, special);
            Assert.False(button.GetIsLoadSpecialBullet());
            Assert.False(go.GetComponent<Button>().interactable);
            EngineLoop.RunFrames(25);
            Assert.Equal(new[] { 1, 1 }, reloads);

            PlayerDataManager.GetInstance().MoneyChange(1000 - (int)PlayerDataManager.GetInstance().GoldMoney);
            button.OnPointerClick(null);
            Assert.Equal(500, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal("3", clips.text);
            Assert.Equal(3, ItemManager.instance.getItemNumById(2));
            Assert.Equal("-500", GameObject.Find("CostText").GetComponent<Text>().text);
        }
        finally
        {
            FunctionSwitch.m_isGuide = guide;
            PlayerDataManager.GetInstance().IsPopBuyUI = true;
        }
    }
}
