using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The drone screen: it opens on the equipped drone with its uac.txt name, level, skills, upgrade cost and perk locks;
// a drone button shows that drone (an unowned one with its buy price); buying with enough gold owns it at level 1
// and equips it; the gold upgrade spends the cost.txt materials and the gold and saves the next level; Equip saves
// the shown drone as the current one.
public class DroneUITests
{
    static readonly string[] Buttons = { "BuyButton", "EquipButton", "AllButton", "InfoPanel/SkillButton", "InfoPanel/PerkButton",
        "InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton", "InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton",
        "ButtonPanel/Drone1", "ButtonPanel/Drone2", "ButtonPanel/Drone3", "ButtonPanel/Drone4", "ButtonPanel/Drone5" };
    static readonly string[] Texts = { "DronePanel/Title", "DronePanel/LevelText", "Des/Text", "InfoPanel/SkillPanel/Skill/Name",
        "InfoPanel/SkillPanel/Skill/Level", "InfoPanel/SkillPanel/Skill/Info", "InfoPanel/SkillPanel/Skill/NexInfo",
        "InfoPanel/SkillPanel/CurText", "InfoPanel/SkillPanel/NextText", "BuyButton/Num",
        "InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton/Num", "InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton/Num",
        "InfoPanel/SkillButton/Text", "InfoPanel/PerkButton/Text" };
    static readonly string[] Plain = { "InfoPanel/SkillPanel/Skill/SkillImage", "BuyButton/DImage", "ItemGetUi", "Equipped", "Locked",
        "InfoPanel/SkillPanel/BottmBGImage", "InfoPanel/SkillPanel/ConsumeText", "InfoPanel/SkillPanel/noMaters",
        "InfoPanel/SkillPanel/LockImage", "InfoPanel/SkillPanel/MaxImage", "Model" };

    static DroneUI Open()
    {
        GameObject go = new GameObject("DroneUI");
        go.SetActive(false);
        GameObject panel = Scenes.Child(go, "Panel");
        foreach (string b in Buttons) { Scenes.Child(panel, b).AddComponent<Image>(); Scenes.Child(panel, b).AddComponent<Button>(); }
        foreach (string t in Texts) Scenes.Child(panel, t).AddComponent<Text>();
        foreach (string p in Plain) Scenes.Child(panel, p).AddComponent<Image>();
        for (int i = 1; i <= 5; i++) Scenes.Child(panel, "ButtonPanel/Drone" + i + "/uief_wurenji_xuanzhong");
        for (int i = 1; i <= 3; i++)
        {
            GameObject perk = Scenes.Child(panel, "InfoPanel/PerkPanel/Perk" + i);
            foreach (string t in new[] { "Name", "Des", "ResetButton/ResetNum", "Level", "Lock/LockText" }) Scenes.Child(perk, t).AddComponent<Text>();
            Scenes.Child(perk, "ResetButton").AddComponent<Button>();
            perk.AddComponent<DronePerk>();
        }
        GameObject mater = Scenes.Child(panel, "InfoPanel/SkillPanel/grid/materItem");
        mater.transform.parent.gameObject.AddComponent<HorizontalLayoutGroup>();
        mater.AddComponent<Image>();
        mater.AddComponent<Button>();
        foreach (string c in new[] { "background", "foreground" }) Scenes.Child(mater, c).AddComponent<Image>();
        foreach (string c in new[] { "count", "name" }) Scenes.Child(mater, c).AddComponent<Text>();
        Scenes.Child(mater, "effect");
        mater.AddComponent<EquipMaterItem>();
        mater.SetActive(false);
        Scenes.Child(panel, "UIDroneController").AddComponent<DrogDroneController>();
        go.AddComponent<AudioSource>();
        var ui = go.AddComponent<DroneUI>();
        GameObject effect = new GameObject("UpgradeEffect");
        effect.AddComponent<ParticleSystem>();
        ui.UpgradeEffectPrefab = effect;
        go.SetActive(true);
        return ui;
    }

    static string Text(Component c, string path) => c.transform.Find("Panel/" + path).GetComponent<Text>().text;

    static bool On(Component c, string path) => c.transform.Find("Panel/" + path).gameObject.activeSelf;

    static void Press(Component c, string path) => c.transform.Find("Panel/" + path).GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void DroneScreenShowsBuysUpgradesAndEquips()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveDroneData(101, 1);
        SaveManager.Instance.SaveDroneData(201, 0);
        SaveManager.Instance.SaveCurDrone(101);
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(201, 1);
        PlayerDataManager.GetInstance().MoneyChange(1000);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;

        DroneUI ui = Open();
        Assert.Equal("Scout", Text(ui, "DronePanel/Title"));
        Assert.Equal("等级.1", Text(ui, "DronePanel/LevelText"));
        Assert.Equal("当前：hp+1%", Text(ui, "InfoPanel/SkillPanel/CurText"));
        Assert.Equal("下级：hp+2%", Text(ui, "InfoPanel/SkillPanel/NextText"));
        Assert.Equal("<color=#ffffff>100</color>", Text(ui, "InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton/Num"));
        Assert.Equal("需要无人机达到5级解锁", Text(ui, "InfoPanel/PerkPanel/Perk1/Lock/LockText"));
        Assert.True(On(ui, "Equipped"));
        Assert.False(On(ui, "BuyButton") || On(ui, "EquipButton"));
        Assert.True(On(ui, "ButtonPanel/Drone1/uief_wurenji_xuanzhong"));
        Assert.Equal("1/1", ui.transform.Find("Panel/InfoPanel/SkillPanel/grid").GetChild(1).Find("count").GetComponent<Text>().text);

        // upgrade with gold: one material and the level's gold are spent
        Press(ui, "InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton");
        Assert.Equal(2, SaveManager.Instance.LoadDroneData(101));
        Assert.Equal(0, ItemManager.instance.getItemNumById(201));
        Assert.Equal(gold - 100, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.Equal("等级.2", Text(ui, "DronePanel/LevelText"));

        // an unowned drone shows its price; buying it with gold owns and equips it
        Press(ui, "ButtonPanel/Drone2");
        Assert.Equal("Hunter", Text(ui, "DronePanel/Title"));
        Assert.True(On(ui, "BuyButton"));
        Assert.Contains(">300<", Text(ui, "BuyButton/Num"));
        Assert.False(On(ui, "InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton"));
        Press(ui, "BuyButton");
        Assert.Equal(1, SaveManager.Instance.LoadDroneData(201));
        Assert.Equal(201, SaveManager.Instance.CurDrone());
        Assert.Equal(gold - 400, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.False(On(ui, "BuyButton"));
        Assert.True(On(ui, "Equipped"));

        // back to the first drone: it can be equipped again
        Press(ui, "ButtonPanel/Drone1");
        Assert.True(On(ui, "EquipButton"));
        Assert.False(On(ui, "Equipped"));
        Press(ui, "EquipButton");
        Assert.Equal(101, SaveManager.Instance.CurDrone());
        Assert.True(On(ui, "Equipped"));
        Assert.False(On(ui, "EquipButton"));
    }
}
