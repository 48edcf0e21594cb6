/*
 * Decides when and how purchase offers and reward pop-ups are shown to the player. GetConfig
 * loads, per mode ID, the missions with their show rate and candidate pay points, and the push
 * limit. GetClosePointConfig loads the list of blocked goods. PushPointByData rolls the rate and
 * filters out goods already owned or blocked. It then makes a weighted pick and routes the result
 * either to a local Push or to the server path. The server path keeps server_Mode, server_Data,
 * curPayInfo and server_IsPause in fields so that the two chained HTTP callbacks can finish the
 * push later. Record sets the report source for each push.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class PushManager
{
    /// <summary>
    /// Static switches that let callers suppress the two pop-ups PushWeaponTip can show: the
    /// new-weapon board and the success-buy board.
    /// </summary>
    public static bool IsPushWeaponTipWeapon = true;  
    public static bool IsPushWeaponTipSuccessBuy = true;

    private static PushManager instance;
    /// <summary>
    /// Lazily created on first access; every caller after that shares the same instance and the
    /// state it holds.
    /// </summary>
    public static PushManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PushManager();
            }
            return instance;
        }
    }

    private int pushLimit;
    private int[] pushWeights;
    private List<PushMode> modeList = new List<PushMode>();
    /// <summary>
    /// Stays null until GetClosePointConfig runs, so IsNeedClose needs that call to have happened
    /// first.
    /// </summary>
    public List<int> NeedClosePoint;//需关闭点集合
    public int ShowType;            //ShowTpye = 0展示购买点内容    ShowType=1  直接购买

    private PushMode server_Mode;
    private PushData server_Data;
    public BuyManager.KindsInfo curPayInfo;
    private bool server_IsPause;
    public uint CurInfoBuyNum;


    /// <summary>
    /// 接收需要关闭的点位
    /// </summary>
    /// <param name="data"></param>
    public void GetClosePointConfig(string data)
    {
        // The list is rebuilt on every call, so a new config replaces the old one instead of
        // adding to it. Empty or null input leaves it empty.
        NeedClosePoint = new List<int>();
        if (string.IsNullOrEmpty(data))
        {
            return;
        }
        // Ids are separated by '&', so "3&7" becomes [3, 7]. Any part that is not an integer makes
        // int.Parse throw partway through the loop, and the ids parsed before it stay in the list.
        var ary = data.Split('&');
        for (int i = 0; i < ary.Length; i++)
        {
            NeedClosePoint.Add(int.Parse(ary[i]));
        }
    }
     
    public bool IsNeedClose(int goodsID)
    {
        return NeedClosePoint.Contains(goodsID);
    }

    public void GetShowType(string data)
    {
        // Throws if data is not an integer string.
        ShowType = int.Parse(data);
    }

    /** 
    *武器弹出框
    *参数：要显示的武器对象数组、弹出框类型
    */
    public static GameObject PushWeaponTip(int[] weaponsID, EN_WEAPONTIPTYPE type)
    {
        // Keeps only the weapons whose GetSameGun result is 1. If none qualify, the purchase is
        // treated as a plain success and the success-buy board is shown in place of the weapon
        // board.
        List<int> arr=new List<int>();
        for (int i=0;i<weaponsID.Length;i++)
        {
            if (GunDataManager.Instance.GetSameGun(weaponsID[i])==1)//武器还没有被解锁和升级
            {
                arr.Add(weaponsID[i]);
            }        
        }

        if (arr.Count>0)
        {
                if (IsPushWeaponTipWeapon)
                {
                    GameObject go = PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewWeaponTip, null);
                    NewWeaponBoard b = go.GetComponent<NewWeaponBoard>();
                    b.SetWeaponID(arr, type);
                }
        }
        else
        {
            if (IsPushWeaponTipSuccessBuy)
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SuccessBuyBoard, false);
            }
        }

        
        
        // Returns null on every path, even when a board was created, so callers cannot use the
        // return value.
        return null;
    }


    /**********
     * 购买礼包通用提示
     * 参数：需要弹出的礼包、暂停否
     * ***********/
    public static GameObject PushGiftTip(BuyManager.EN_KindType type, bool isPause,string posID)
    {
        BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById(type); //获取kinds对象
        // Loads and instantiates the prefab on each call, so two calls create two separate boards.
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("common/GiftTipBoard"));
        GiftTipBoard giftTip = go.GetComponent<GiftTipBoard>();
        giftTip.SetKindInfo(info, posID);

        if (isPause)//需要暂停游戏
        {
            PauseGameManager.Instance().PauseGame();
        }

        return go;
    }
     

    //入口点到
    public void PushPoint(string ModeID,string levelID)
    {
        PushPoint(ModeID,levelID,false);
    }

    //ModeID 模块ID  levelID 关卡ID  
    public void PushPoint(string ModeID, string levelID, bool isPause)
    {
        // Does nothing on platforms other than Android, and that includes the pause request.
        if (Application.platform == RuntimePlatform.Android)
        {
            string buyPoints=BuyManager.GetInstance().GetALLBoughtSdkPoints();
            Record(ModeID);
            // The last argument passed to the Java side is "1" only when the active payment SDK is
            // EXCEED, and "0" otherwise.
            if (NewPayManager.Instance.GetSdkName() == EN_PAYMENT.EXCEED)//外体在打点时需要单独处理是否充值过
            {
                GlobalData.Instance.jaro.Call("xlcwPU", ModeID, levelID, buyPoints, "1");
            }
            else
            {
                GlobalData.Instance.jaro.Call("xlcwPU", ModeID, levelID, buyPoints, "0");
            }
			
			if (isPause)
			{
				PauseGameManager.Instance().PauseGame();
			}
        }
    }

    /*
        //pointid SDK点位ID  Position 点位出现位置  level 关卡等级  
    */
    public void PushSDKPoint(string pointid, string position, string level, int type)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GlobalData.Instance.jaro.Call("xlcwShow", pointid, position, level, type);
        }
        // In the Windows editor no SDK is present, so a purchase callback is faked straight away
        // using the kind's price. This path depends on pointid mapping to a kind that GetKindsById
        // can resolve.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            BuyManager.EN_KindType kind = BuyManager.GetInstance().GetKindIdByBuyId(pointid);
            BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById(kind);
            SdkManager.GetInstance().BuyCallBack(pointid, "1", info.goodPrice.ToString(), "free", string.Empty);
        }
    }

    public void GetConfig(JSONNode Node)
    {
        if (Node == null)
        {
            return;
        }
        // Clears previously loaded modes so that reloading the config does not add duplicate
        // entries.
        modeList.Clear();

        // The weights are position-based: the first eligible pay point gets 100, the second 60,
        // and so on. They are reset here with every config load.
        pushWeights = new int[] { 100, 60, 40, 20, 10 };
        // Node[0] maps each mode ID to an array of missions. Each mission carries "missionid",
        // "rate" and a "payPoint" array of goods ids. Node[1] holds "pushLimit".
        foreach (var kv in Node[0].ChildrenDict)
        {
            PushMode m = new PushMode();
            m.ModeID = kv.Key;
            JSONNode missions = kv.Value;
            for (int i = 0; i < missions.Count; i++)
            {
                PushData d = new PushData();
                d.missionID = missions[i]["missionid"];
                d.Rate = missions[i]["rate"].AsFloat;
                d.PayPoint.Clear();
                for (int j = 0; j < missions[i]["payPoint"].Count; j++)
                {
                    d.PayPoint.Add(missions[i]["payPoint"][j].AsInt);
                }

                m.DataDict.Add(d.missionID, d);
            }
            modeList.Add(m);
        }

        pushLimit = Node[1]["pushLimit"].AsInt;
    }

    public GameObject ShowPoint(BuyManager.EN_KindType type, bool isPause =false)
    {
        var go = PresentModel.ShowAndCreate(type);
        if (isPause && go != null)
        {
            PauseGameManager.Instance().PauseGame();
        }
        return go;
    }

    /// <summary>
    /// Behaves the same as the overload above. The from argument is accepted but not read here.
    /// </summary>
    public GameObject ShowPoint(BuyManager.EN_KindType type, DataReportManager.EN_ITEMSOURCE from, bool isPause=false)
    {
        var go = PresentModel.ShowAndCreate(type);
        if (isPause && go != null)
        {
            PauseGameManager.Instance().PauseGame();
        }
        return go;
    }

    private PushMode GetPushMode(string ModeID)
    {
        // Linear search by exact ID; returns null when no mode matches.
        PushMode mode = null;
        for (int i = 0; i < modeList.Count; i++)
        {
            if (modeList[i].ModeID.Equals(ModeID))
            {
                mode = modeList[i];
                break;
            }
        }

        return mode;
    }

    private void PushPointByData(PushMode mode, PushData data, bool isPause = false)
    {
        //按Rate几率推送
        if (UnityEngine.Random.Range(0f, 1f) <= data.Rate)
        {
            List<int> payList = new List<int>();
            payList.Clear();
            for (int i = 0, to = data.PayPoint.Count; i < to; i++)
            {
                // A pay point missing from the goods table aborts the whole push, not just that
                // one entry.
                if (goods.Instance().getIntById(data.PayPoint[i].ToString(), "goods_ID") == -1)
                {
                    Debug.LogError("No Pay Point: " + data.PayPoint[i]);
                    return;
                }

                if (BuyManager.GetInstance().IsHavedByKindId((BuyManager.EN_KindType)data.PayPoint[i]))
                {
                    continue;
                }

                if (IsNeedClose(data.PayPoint[i]))
                {
                    continue;
                }

                payList.Add(data.PayPoint[i]);
            }
            // Nothing is shown when every candidate is already owned or blocked.
            if (payList.Count <= 0)
            {
                return;
            }
            int payID = RandomPayPoint(payList);
            if (payID == 0)
            {
                return;
            }

            BuyManager.KindsInfo kindInfo = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)payID);
            SGood sg = SaveManager.Instance.LoadSGoodById(payID);
            // A grow-up gift is skipped once its saved count is above zero, even if BuyManager
            // does not report it as owned.
            if (kindInfo.kindId == BuyManager.EN_KindType.e_GrowUpGift)
            {
                if (sg.m_count > 0)
                {
                    return;
                }
            }

            // A positive isNet value sends the offer through the server check in PushByServer.
            // Otherwise it is shown locally.
            if ((int)(kindInfo.isNet) > 0)
            {
                PushByServer(mode, data, kindInfo, isPause);
            }
            else
            {
                Push(mode, data, payID, isPause);     
            }
        }
    }

    private int RandomPayPoint(List<int> payList)
    {
        // Only the first pushWeights.Length entries can ever be picked, which is five with the
        // default weights. For example, with 3 candidates the sum is 100+60+40=200. A roll of
        // r=150 exceeds 100 and drops to 50, and 50 is at most 60, so the second candidate is
        // chosen.
        float sum = 0;
        for (int i = 0; i < payList.Count; i++)
        {
            if (i >= pushWeights.Length)
            {
                break;
            }

            sum += pushWeights[i];          
        }
        
        float r = Random.value * sum;
        // Stays 0 when nothing is picked, and the caller treats 0 as no offer.
        int payId = 0;
        for (int i = 0; i < payList.Count; i++)
        {
            if (i >= pushWeights.Length)
            {
                break;
            }

            if (r <= pushWeights[i])
            {
                payId = payList[i];
                break;
            }
            else
            {
                r -= pushWeights[i];
            }
        }

        return payId;
    }

    private void Push(PushMode mode, PushData data, int payID, bool isPause = false)
    {
        int count = SaveManager.Instance.LoadGiftPushTotalCount();
        // The saved push total caps how many offers can be shown; nothing is shown once it reaches
        // pushLimit.
        if (count < pushLimit)
        {
            ModeData unLockLevel = SaveManager.Instance.ModeGroup[1];
            int unlockLevelValue = unLockLevel.GetUnlockLevel();
            // Once the unlock level of ModeGroup[1] is above 3, any mode may push. Below that,
            // only the success, fail and bounty modes may.
            if (unlockLevelValue > 3)
            {
                // Updates the saved push total before showing, so the limit check covers this push
                // as well.
                SaveManager.Instance.SaveGiftPushTotalCount(1);
                Record(mode,data);
                ShowPoint((BuyManager.EN_KindType)payID, isPause);
                DataReportManager.instance.DataEyeForView((BuyManager.EN_KindType)payID, -1);
            }
            else
            {
                if (mode.ModeID == "successPush" || mode.ModeID == "failPush" ||
                    mode.ModeID == "bounty1Push" || mode.ModeID == "bounty2Push" || mode.ModeID == "bounty3Push")
                {
                    SaveManager.Instance.SaveGiftPushTotalCount(1);
                    Record(mode,data);
                    ShowPoint((BuyManager.EN_KindType)payID, isPause);
                    DataReportManager.instance.DataEyeForView((BuyManager.EN_KindType)payID, -1);
                }
            }
        }
    }

    private void Record(PushMode mode, PushData data)
    {
        Record(mode.ModeID);
    }

    private void Record(string  modeID)
    {
        // Mode IDs that are not listed here leave POP_PLACE as it was, so the report source from
        // an earlier push carries over.
        switch (modeID)
        {
            case "successPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_successPush;
                break;
            case "failPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_failPush;
                break;
            case "shopPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_shopPush;
                break;
            case "returnPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_returnPush;
                break;
            case "enterPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_enterPush;
                break;
            case "endnessPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_endnessPush;
                break;
            case "bounty1Push":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_1Push;
                break;
            case "bounty2Push":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_2Push;
                break;
            case "bounty3Push":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_golden_3Push;
                break;
            case "pvpagainst_successPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_SUCCESS_PUSH;
                break;
            case "pvpagainst_failPush":
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_FAILE_PUSH;
                break;
        }
    }  


    private void PushByServer(PushMode mode, PushData data, BuyManager.KindsInfo kindInfo, bool isPause = false)
    {
        int count = SaveManager.Instance.LoadGiftPushTotalCount();
        if (count < pushLimit)
        {
            // Only the two PVP result modes use the server path. For every other mode, a networked
            // offer is silently dropped.
            if (mode.ModeID == "pvpagainst_successPush" || mode.ModeID == "pvpagainst_failPush")
            {
                // These fields are read later by OnCheckSMSPAY and OnGetGoodNum. A second server
                // push before those callbacks arrive overwrites them.
                server_Mode = mode;
                server_Data = data;
                curPayInfo = kindInfo;
                server_IsPause = isPause;
                CheckSMSPAY();
            }
        }
    }

    //检查计费订单
    private void CheckSMSPAY()
    {
        uint messageID = 100008u;
        pvp.RMBSynPackgeReq req = SaveManager.Instance.GetUnUploadOrder();
        // A locally saved order that has not been uploaded is synced first. Its response then
        // moves on to the buy-count query, so both requests run in sequence.
        if (req != null)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, messageID, req, OnCheckSMSPAY);
        }
        else
        {
            // 请求礼包购买信息，刷新限制购买次数数据
            GetGoodNum();            
        }

    }

    //检查计费订单返回
    private void OnCheckSMSPAY(uint cmd, byte[] content)
    {
        pvp.RMBSynPackgeRes res = Network.PackCodec.Deserialize<pvp.RMBSynPackgeRes>(content);

        // If the response cannot be deserialized, the chain stops here and the offer is not shown.
        if (res != null)
        {
            if (res.status == 0)
            {
                // Status 0 means the server accepted the pending order, so the item is granted
                // using the report source set by Record. For any status the local order is deleted
                // so it is not sent again.
                Record(server_Mode, server_Data);

                BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)res.packge_info.packge_ID);
                BuyManager.GetInstance().AddItem(info, DataReportManager.instance.POP_PLACE);

                SaveManager.Instance.DeleteLocalOrder();
                GetGoodNum();
            }
            else
            {
                SaveManager.Instance.DeleteLocalOrder();
                GetGoodNum();
            }     
        }
    }

    // 请求礼包购买次数
    private void GetGoodNum()
    {
        uint messageID = 100026u;
        pvp.QueryPackgeBuyNumReq req = new pvp.QueryPackgeBuyNumReq();
        // Queries the buy count for the offer stored in curPayInfo by PushByServer.
        req.packge_id = (int)curPayInfo.kindId;
        HttpUtility.Instance.HttpRequest(3, false, true, messageID, req, OnGetGoodNum);
    }

    private void OnGetGoodNum(uint cmd, byte[] content)
    {
        pvp.QueryPackgeBuyNumRes res = Network.PackCodec.Deserialize<pvp.QueryPackgeBuyNumRes>(content);
        if (res == null)
        {
            return;
        }
        var kindInfo = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)res.packge_info_list[0].packge_ID);
        // Shows the offer only when the server's buy count for the first package in the list is
        // below the kind's buyLimit. For example, with a limit of 1 and a count of 0 it is shown,
        // and with a count of 1 it is not.
        if (res != null && res.status == 0 && res.packge_info_list[0].cur_buy_num < kindInfo.buyLimit)
        {
            CurInfoBuyNum = res.packge_info_list[0].cur_buy_num;
            SaveManager.Instance.SaveGiftPushTotalCount(1);
            Record(server_Mode, server_Data);
            ShowPoint(curPayInfo.kindId, server_IsPause);
            DataReportManager.instance.DataEyeForView(curPayInfo.kindId,-1);
        }        
    }


}
