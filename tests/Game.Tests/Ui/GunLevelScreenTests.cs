using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The gun level-up screen (UIGunLevel): the gun's level now and next, the gold/diamond price and the materials of its
// wpn_lvup_cost/cost rows; gold upgrade pays gold and materials (refused without them), diamond upgrade pays diamonds,
// each raising the saved gun level by one; the one-tap max goes to the SDK (unpaid) and on payment sets level 40.
public class GunLevelScreenTests
{
    [Fact]
    public void UpgradesPayAndRaiseTheGunLevelAndPaymentMaxesIt()
    {
        EngineLoop.Reset();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.initPlayerData();
        GunDataManager.Instance.InitData();
        GunData gun = GunDataManager.Instance.AddGun(1101, 3);
        // the start's load of the saved gun levels: a new player's guns are level 1
        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(201, 1);
        ItemManager.instance.SetItemNum(2, 0);
        player.MoneyChange(1000);
        player.DiamondsChange(100);
        int gold = player.GoldMoney;
        GameObject dialog = Build(Resources.Load("common/DialogBoard") as GameObject, "CurUi/PanelBg/shopSuccess/buySuccessText:Text");
        dialog.name = "GunLevelDialog";
        int diamonds = player.Diamonds;

        const string i = "info/";
        GameObject root = Build(new GameObject("GunLevel"), "name/typeNameText:Text", "name/weaponNameText:Text", "introduce/weaponText:Text",
            "start/s0:Image", "start/s1:Image", "start/s2:Image", "start/s3:Image", "start/s4:Image", "startbg/b0", "startbg/b1",
            i + "buttonGrid/goldUpgrade:Button", i + "buttonGrid/goldUpgrade/numText:Text", i + "buttonGrid/diamondUpgrade:Button",
            i + "buttonGrid/diamondUpgrade/numText:Text", i + "grid:HGrid", i + "freeButton:Button", i + "noMaters", i + "needMaters",
            i + "consumeText", i + "ButtonBGImage", i + "max", "allButton:Button");
        for (int a = 0; a < 10; a++)
        {
            Build(root, i + "scrollProperty/PanelAll/a" + a + "/titleText:Text", i + "scrollProperty/PanelAll/a" + a + "/curText:Text",
                i + "scrollProperty/PanelAll/a" + a + "/nextText:Text", i + "scrollProperty/PanelAll/a" + a + "/Image:Image");
            root.transform.Find(i + "scrollProperty/PanelAll/a" + a).gameObject.AddComponent<UIGunLevelAttribute>();
        }
        GameObject mater = Build(Scenes.Child(root, i + "grid/materItem"), "background:Image", "foreground:Image", "count:Text", "name:Text", "effect");
        mater.AddComponent<Image>();
        mater.AddComponent<Button>();
        mater.SetActive(false);
        mater.AddComponent<EquipMaterItem>();
        root.SetActive(false);
        UIGunLevel ui = root.AddComponent<UIGunLevel>();
        GameObject effect = new GameObject("UpgradeEffect");
        effect.AddComponent<ParticleSystem>();
        ui.UpgradeEffectPrefab = effect;
        root.SetActive(true);
        ui.SetUIData(gun);

        Assert.Equal("AK47", Text(ui, "name/typeNameText"));
        Assert.Equal("Assault rifle", Text(ui, "name/weaponNameText"));
        Assert.Equal("1", Text(ui, i + "scrollProperty/PanelAll/a0/curText"));
        Assert.Equal("2", Text(ui, i + "scrollProperty/PanelAll/a0/nextText"));
        Assert.Equal("<color=#ffffff>150</color>", Text(ui, i + "buttonGrid/goldUpgrade/numText"));
        Assert.True(Shown(ui, i + "buttonGrid/diamondUpgrade"));
        Assert.True(Shown(ui, i + "needMaters"));
        Assert.False(Shown(ui, i + "max"));

        Press(ui, i + "buttonGrid/goldUpgrade");
        Assert.Equal(gold - 150, (int)player.GoldMoney);
        Assert.Equal(0, ItemManager.instance.getItemNumById(201));
        Assert.Equal(2, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
        Assert.Equal("2", Text(ui, i + "scrollProperty/PanelAll/a0/curText"));

        Press(ui, i + "buttonGrid/goldUpgrade");
        Assert.Equal("升级材料不足\n\n点击材料图标可以查看获取途径",
            GameObject.Find("GunLevelDialog(Clone)").transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
        Assert.Equal(gold - 150, (int)player.GoldMoney);
        Assert.Equal(2, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);

        Press(ui, i + "buttonGrid/diamondUpgrade");
        Assert.Equal(diamonds - 7, (int)player.Diamonds);
        Assert.Equal(3, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);

        Press(ui, "allButton");
        Assert.Equal(BuyManager.EN_KindType.e_WEAPONALLMAX, BuyManager.GetInstance().CurBuyKindType);
        Assert.Equal(3, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_WEAPONALLMAX, EN_PAYSTATE.BUY_SUCCEESS);
        Assert.Equal(40, (int)WeaponDataManager.instance.GetParts(1101).m_gunLevel);
        Assert.True(Shown(ui, i + "max"));
        Assert.False(Shown(ui, i + "buttonGrid/goldUpgrade"));
        Assert.False(Shown(ui, "allButton"));
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }
}
