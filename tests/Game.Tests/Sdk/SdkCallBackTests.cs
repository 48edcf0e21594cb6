using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The SDK's answers reach the game on the title's audio manager (BuyCallBackManager), as native messages on the
// engine loop; the Android stand-in answers a payment unpaid.
public class SdkCallBackTests
{
    // The shop's first good sold for money in the goods table.
    static BuyManager.EN_KindType MoneyGood()
    {
        foreach (Dictionary<string, string> row in goods.Instance().DataList)
        {
            if (row["unit"] == ((int)GameDefine.EN_UnitType.UnitRMB).ToString())
            {
                return (BuyManager.EN_KindType)int.Parse(row["goods_ID"]);
            }
        }
        return BuyManager.EN_KindType.e_Null;
    }

    // The title scene of a new run (the title's Awake initialises the level data once), with its audio manager.
    static GameObject Title()
    {
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Start();
        EngineLoop.RunFrames(2);
        return GameObject.Find(FunctionSwitch.AUDIOMGR);
    }

    static int Bought(BuyManager.EN_KindType kind)
    {
        return SaveManager.Instance.LoadSGoodById((int)kind).m_count;
    }

    [Fact]
    public void AShopGoodBoughtWithMoneyEndsUnpaidWithNothingGranted()
    {
        Title();
        BuyManager.EN_KindType kind = MoneyGood();
        int bought = Bought(kind);
        int diamonds = PlayerDataManager.GetInstance().Diamonds;
        var answers = new List<EN_PAYSTATE>();
        vp_GlobalCallback<BuyManager.EN_KindType, EN_PAYSTATE> paid = (k, state) => answers.Add(state);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, paid);
        try
        {
            BuyManager.GetInstance().ShopBuy(kind);
            Assert.Empty(answers);
            EngineLoop.RunFrames(2);
        }
        finally
        {
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, paid);
        }

        Assert.Equal(new[] { EN_PAYSTATE.e_failed }, answers);
        Assert.Equal(bought, Bought(kind));
        Assert.Equal(diamonds, (int)PlayerDataManager.GetInstance().Diamonds);
    }

    [Fact]
    public void APaidMessageToBuyCallBackGrantsTheGoodOnce()
    {
        GameObject sdkReceiver = Title();
        BuyManager.EN_KindType kind = MoneyGood();
        string payCode = BuyManager.GetInstance().GetBuyIdBuKindId(kind);
        string price = goods.Instance().getById(((int)kind).ToString(), "price");
        int bought = Bought(kind);

        sdkReceiver.SendMessage("BuyCallBack", payCode + "|1|" + price + "|sms|0");
        EngineLoop.RunFrames(2);

        Assert.Equal(bought + 1, Bought(kind));
    }

    [Fact]
    public void AnActivityListOpensItsActivitiesAgainstTheServersTime()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject sdkReceiver = Title();
            GlobalData.ActTimeDic.Clear();
            GlobalData.InitializeActTime();
            GameDefine.SIGN_ACT = null;
            BuyCallBackManager.m_isOpenMoneyActivity = false;
            EnterPopMgr.NoticeList.Clear();
            string open = "\"Status\":1,\"StartTime\":\"2000-01-01 00:00:00\",\"Deadline\":\"2099-12-31 23:59:59\"";
            string ended = "\"Status\":1,\"StartTime\":\"2000-01-01 00:00:00\",\"Deadline\":\"2001-01-01 00:00:00\"";
            string list = "{\"status\":0,\"data\":["
                + "{\"active_name\":\"fund\"," + open + "},"
                + "{\"active_name\":\"sale\"," + open + ",\"data\":[{\"goods_ID\":1,\"shop_type\":1,\"price\":6,\"sale_price\":3,\"sale_percent\":50,\"describe\":\"half\"}]},"
                + "{\"active_name\":\"push_notice\"," + open + ",\"data\":[{\"model\":2,\"order\":1}]},"
                + "{\"active_name\":\"sign_in\"," + open + "},"
                + "{\"active_name\":\"double_eleven\"," + open + "},"
                + "{\"active_name\":\"lottery\"," + ended + ",\"data\":[{\"active_rules\":\"r\"}]}]}";

            sdkReceiver.SendMessage("ActiveInfoCallBack", list);
            for (int i = 0; i < 300 && !(BuyCallBackManager.m_isOpenMoneyActivity && GameDefine.SIGN_ACT != null
                && GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_CatDog].m_isOpen && EnterPopMgr.NoticeList.Count > 0
                && BuyManager.GetInstance().GetHStoreData(BuyManager.EN_KindType.e_SmallGold) != null); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }

            Assert.True(BuyCallBackManager.m_isOpenMoneyActivity);
            Assert.Equal(2, EnterPopMgr.NoticeList[0].model);
            Assert.Equal(3f, BuyManager.GetInstance().GetHStoreData(BuyManager.EN_KindType.e_SmallGold).SalePrice);
            Assert.Equal(1, GameDefine.SIGN_ACT.m_status);
            Assert.True(GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_CatDog].m_isOpen);
            Assert.False(GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_AdDraw].m_isOpen);
        }
        finally
        {
            GameServer.Stop();
        }
    }

    [Fact]
    public void TheSdksPayAndPushConfigsAreTakenInByTheirManagers()
    {
        GameObject sdkReceiver = Title();

        sdkReceiver.SendMessage("SDKCallBack", "{\"count\":0,\"sum\":0}");
        sdkReceiver.SendMessage("NetWorkCallBack",
            "[{\"successPush\":[{\"missionid\":\"m1\",\"rate\":0.5,\"payPoint\":[1,2]}]},{\"pushLimit\":3}]");

        Assert.Equal(EN_PAYMENT.EXCEED, NewPayManager.Instance.GetSdkName());
        FieldInfo modes = typeof(PushManager).GetField("modeList", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Single((IList)modes.GetValue(PushManager.Instance));
        FieldInfo limit = typeof(PushManager).GetField("pushLimit", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(3, limit.GetValue(PushManager.Instance));
    }
}
