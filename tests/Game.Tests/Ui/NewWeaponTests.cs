using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The new-weapon board: it titles a purchase or a claim and offers to equip the new guns at once; in battle it
// pauses the game until closed; confirm tells the guide (and with no gun to equip leaves the board open).
// The payment manager picks the SMS channel while the pay count and spent money are under the server's limits.
public class NewWeaponTests
{
    static GameObject Open()
    {
        GameObject go = new GameObject("NewWeaponBoard");
        go.SetActive(false);
        Scenes.Child(go, "CurUi/PanelBg").AddComponent<Animation>();
        foreach (string b in new[] { "Cancel", "Comfrim" })
        {
            Scenes.Child(go, "CurUi/PanelBg/shopSuccess/" + b).AddComponent<Button>();
        }
        Scenes.Child(go, "CurUi/PanelBg/shopSuccess/desText").AddComponent<Text>();
        Scenes.Child(go, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        Scenes.Child(go, "Camera").AddComponent<Camera>();
        go.AddComponent<NewWeaponBoard>();
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void TitlesTheNewGunPausesTheBattleAndCloses()
    {
        EngineLoop.Reset();
        string scene = GlobalLevelData.Instance.m_curScene;
        string clicked = null;
        vp_GlobalCallback<string, string> onGuide = (name, arg) => clicked = name + ":" + arg;
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", onGuide);
        try
        {
            for (int i = 0; i < 10; i++)
            {
                PauseGameManager.Instance().ResumeGame();
            }
            GlobalLevelData.Instance.m_curScene = "PlayScene_";
            GameObject go = Open();
            Assert.Equal(0f, Time.timeScale);
            go.GetComponent<NewWeaponBoard>().SetWeaponID(new List<int>(), EN_WEAPONTIPTYPE.e_GetSuccess);
            Assert.Equal("领取成功", go.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
            Assert.Equal("是否立刻装备新枪械", go.transform.Find("CurUi/PanelBg/shopSuccess/desText").GetComponent<Text>().text);
            go.transform.Find("CurUi/PanelBg/shopSuccess/Comfrim").GetComponent<Button>().onClick.Invoke();
            Assert.False(go == null);
            Assert.Equal("ClickButton:Comfrim", clicked);
            go.transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>().onClick.Invoke();
            Assert.True(go == null);
            Assert.Equal(1f, Time.timeScale);

            GlobalLevelData.Instance.m_curScene = "MenuScene";
            go = Open();
            Assert.Equal(1f, Time.timeScale);
            go.GetComponent<NewWeaponBoard>().SetWeaponID(new List<int> { 2 }, EN_WEAPONTIPTYPE.e_BuySuccess);
            Assert.Equal("恭喜您购买成功", go.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
        }
        finally
        {
            vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", onGuide);
            GlobalLevelData.Instance.m_curScene = scene;
        }
    }

    [Fact]
    public void PaymentUsesSmsUnderTheLimitsElseExceeds()
    {
        EngineLoop.Reset();
        NewPayManager pay = NewPayManager.Instance;
        pay.GetNewPayConfig(SimpleJSON.JSONNode.Parse("{\"count\":3,\"sum\":100}"));
        try
        {
            SaveManager.Instance.SaveCostMoney(50);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", 2);
            pay.UseNewUI = false;
            Assert.Equal(EN_PAYMENT.SMS_MINUS, pay.GetSdkName());
            pay.UseNewUI = true;
            Assert.Equal(EN_PAYMENT.SMS_ADD, pay.GetSdkName());
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", 3);
            Assert.Equal(EN_PAYMENT.EXCEED, pay.GetSdkName());
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", 0);
            SaveManager.Instance.SaveCostMoney(51);
            Assert.Equal(EN_PAYMENT.EXCEED, pay.GetSdkName());
        }
        finally
        {
            pay.UseNewUI = false;
            pay.GetNewPayConfig(SimpleJSON.JSONNode.Parse("{\"count\":9999,\"sum\":9999}"));
        }
    }
}
