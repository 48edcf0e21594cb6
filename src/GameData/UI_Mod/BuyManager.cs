using System;
using System.Collections.Generic;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


public partial class BuyManager
{
    static int m_count;

    public static int OnceUpgrade = 0;
    /// <summary>
    /// 充值成功回调
    /// </summary>
    private System.Action m_successBack = null;

    public DataReportManager.EN_PAY_WAY m_payWay;
    /// <summary>
    /// 当前购买的物品
    /// </summary>
    public BuyManager.EN_KindType CurBuyKindType;

    private static BuyManager m_buyManager;

    private List<HStoreData> hStoreList;

    public static BuyManager GetInstance()
    {
        if (m_buyManager == null)
        {
            m_buyManager = new BuyManager();
        }
        return m_buyManager;
    }

    public List<string> SupplyStrList = new List<string>();

    private List<KindsInfo> m_goodList = new List<KindsInfo>();

    private int m_from = -1;

    /// <summary>
    /// 物品是否已经购买过
    /// kindId 物品ID
    /// </summary>
    public bool IsHavedByKindId(BuyManager.EN_KindType kindId)
    {

        bool is_haved = false;

        if (PushManager.Instance.IsNeedClose((int)kindId))
        {
            return true;
        }
        KindsInfo good = GetKindsById(kindId);
        SGood save = SaveManager.Instance.LoadSGoodById((int)kindId);

        if (good.reBuy)
        {
            return false;
        }
        
        
        // 大礼包的配置里有可能同时存在武器、勋章、点数等非直接影响购买判定的东西
        // 只读取特定的物品类型，作为判定条件
        var objectInfos = good.objList;

        
        
        switch (kindId)
        {
            case BuyManager.EN_KindType.e_AWP:
            case BuyManager.EN_KindType.e_M4A1:
            case BuyManager.EN_KindType.e_YellowAK47:
            case BuyManager.EN_KindType.e_FRF2:
            case BuyManager.EN_KindType.e_YellowM82A1:
            case BuyManager.EN_KindType.e_BestPre:
            case BuyManager.EN_KindType.e_JJPre:
            case BuyManager.EN_KindType.e_TJPre:
            case BuyManager.EN_KindType.e_DSR1:
            case BuyManager.EN_KindType.e_MG3:
            case BuyManager.EN_KindType.e_XingHang95:
            case BuyManager.EN_KindType.e_KAC:
            case BuyManager.EN_KindType.e_SCAR:
            case BuyManager.EN_KindType.e_DRAGON:
            case BuyManager.EN_KindType.e_SVD:
            case BuyManager.EN_KindType.e_QBU:
            case BuyManager.EN_KindType.e_JTL:
            case BuyManager.EN_KindType.e_RPK:
            case BuyManager.EN_KindType.e_FAL:
            case BuyManager.EN_KindType.e_ELITE:
            case BuyManager.EN_KindType.e_SCAR_NewYear:
            case BuyManager.EN_KindType.e_NewSpringGift:
            case BuyManager.EN_KindType.e_DragonGift:
            case BuyManager.EN_KindType.e_MarsGift:
            case BuyManager.EN_KindType.e_Thunder:
            case BuyManager.EN_KindType.e_Gaosi:
            case BuyManager.EN_KindType.e_Phoenix:
            case BuyManager.EN_KindType.e_GaosiGift:
            case BuyManager.EN_KindType.e_DragonPhoenixGift:
            case BuyManager.EN_KindType.e_Plasma:
            case BuyManager.EN_KindType.e_LQGift:
            case BuyManager.EN_KindType.e_FQGift:
            case BuyManager.EN_KindType.e_GSGift:
            case BuyManager.EN_KindType.e_JiaTeLinGift:
            case BuyManager.EN_KindType.e_HonorDragon:
            case BuyManager.EN_KindType.e_HonorPhoenix:
            case BuyManager.EN_KindType.e_HonorGaosi:
            case BuyManager.EN_KindType.e_HonorJiatelin:
            case BuyManager.EN_KindType.e_HonorDianjiang:
            case BuyManager.EN_KindType.e_HonorFAL:
            case BuyManager.EN_KindType.e_HonorAK47:
            case BuyManager.EN_KindType.e_HonorSVD:
            case BuyManager.EN_KindType.e_HonorFRF2:
            case BuyManager.EN_KindType.e_HonorDSR:
            case BuyManager.EN_KindType.e_HonorQUB88:
            case BuyManager.EN_KindType.e_HonorM82A1:
            case BuyManager.EN_KindType.e_HonorMG3:
            case BuyManager.EN_KindType.e_HonorKAC:
            case BuyManager.EN_KindType.e_HonorRPD:
            case BuyManager.EN_KindType.e_HonorXinghong95:
            case BuyManager.EN_KindType.e_HonorHellCrossBow:
            case BuyManager.EN_KindType.e_FightDragon:
            case BuyManager.EN_KindType.e_BioGun:
            case BuyManager.EN_KindType.e_Electromagnetic:
            case BuyManager.EN_KindType.e_TestJiPin:
            case BuyManager.EN_KindType.e_TestXianShi:
            case BuyManager.EN_KindType.e_TestLongQiang:
            case BuyManager.EN_KindType.e_TestFengQiang:
            case BuyManager.EN_KindType.e_TestGaosiJuJi:
            case BuyManager.EN_KindType.e_LuckyGold:
            case BuyManager.EN_KindType.e_LuckyHighest:
            case BuyManager.EN_KindType.e_TestLuckyGold:
            case BuyManager.EN_KindType.e_TestLuckyHighest:
            case BuyManager.EN_KindType.e_SixStarSnipe:
            case BuyManager.EN_KindType.e_GoldSnipe:
            case BuyManager.EN_KindType.e_FiveStarMachine:
            case BuyManager.EN_KindType.e_TenStarGift:
            case BuyManager.EN_KindType.e_Terminator:
            case BuyManager.EN_KindType.e_XuanWuGift:
            case BuyManager.EN_KindType.e_BaiHu:
            case BuyManager.EN_KindType.e_QingLong:
            case BuyManager.EN_KindType.e_XuanWu:
            case BuyManager.EN_KindType.e_RosefinchGift:
            case BuyManager.EN_KindType.e_AzureDragonGift:
            case BuyManager.EN_KindType.e_WizardsWho:
            case BuyManager.EN_KindType.e_GreedyWolf:
            case BuyManager.EN_KindType.e_WelfareMonthCard:
            case BuyManager.EN_KindType.e_HonourMonthCard:
            case BuyManager.EN_KindType.e_VipCucc:
            case BuyManager.EN_KindType.e_WelfareCtcc:
            case BuyManager.EN_KindType.e_MeiYing:

                for (int i = 0; i < objectInfos.Count; i++)
                {
                    var objectInfo = objectInfos[i];
                    
                    // 只处理武器类别的
                    if (objectInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
                    {
                        if (GunDataManager.Instance.GetSameGun(objectInfos[i].objectId) >= 1)
                        {
                            is_haved = true;
                        }
                    }
                }
                break;
            
            case BuyManager.EN_KindType.e_NewBiePre:
                is_haved = SaveManager.loadNewBiePresent();
                break;
            case BuyManager.EN_KindType.e_VIPPre:
            case BuyManager.EN_KindType.e_TestVip:
                is_haved = SaveManager.loadVIPPresent();
                break;

            case BuyManager.EN_KindType.e_EQUIPALLMAX:
            case BuyManager.EN_KindType.e_TestZhuangBeiMax:
                is_haved = EquipDataManager.Instance.AllEquipIsMax();
                break;
            
            case BuyManager.EN_KindType.e_CheapGift:
            case BuyManager.EN_KindType.e_TestChaoZhi:
                if (SaveManager.Instance.LoadSGoodById((int) EN_KindType.e_CheapGift).m_count > 0 || SaveManager.Instance.LoadSGoodById((int) EN_KindType.e_TestChaoZhi).m_count > 0)
                    is_haved = true;
                break;

            case BuyManager.EN_KindType.e_LeaseAk47:
                if (save.m_count >= good.buyLimit)
                    is_haved = true;
                break;
            case BuyManager.EN_KindType.e_DragonLease:
                if (save.m_count >= good.buyLimit)
                    is_haved = true;
                break;
            case BuyManager.EN_KindType.e_ThunderLease:
                if (save.m_count >= good.buyLimit)
                    is_haved = true;
                break;
            case BuyManager.EN_KindType.e_ChickenLease:
                if (save.m_count >= good.buyLimit)
                    is_haved = true;
                break;

            case BuyManager.EN_KindType.e_GunExchange:
                is_haved = true;
                GunData info;
                {
                    if (PlayerDataManager.GetInstance().m_weaponData[0].gunData != null &&
                        PlayerDataManager.GetInstance().m_weaponData[0].gunData.WeaponStar <= 6)
                    {
                        if (GunDataManager.Instance.GetSameGun(1106) <= 0)
                            is_haved = false;
                    }
                    if (PlayerDataManager.GetInstance().m_weaponData[1].gunData != null &&
                        PlayerDataManager.GetInstance().m_weaponData[1].gunData.WeaponStar <= 6)
                    {
                        if (GunDataManager.Instance.GetSameGun(1208) <= 0)
                            is_haved = false;

                    }
                    if (PlayerDataManager.GetInstance().m_weaponData[2].gunData != null &&
                        PlayerDataManager.GetInstance().m_weaponData[2].gunData.WeaponStar <= 6)
                    {
                        if (GunDataManager.Instance.GetSameGun(1307) <= 0)
                            is_haved = false;

                    }

                }
                break;

            case BuyManager.EN_KindType.e_LQExchange:
                {
                    info = PlayerDataManager.GetInstance().m_weaponData[0].gunData;
                    is_haved = (info == null);

                    if ((info != null && info.WeaponStar > 6) || GunDataManager.Instance.GetSameGun(1106) > 0)
                        is_haved = true;
                }
                break;
            case BuyManager.EN_KindType.e_GSExchange:
                {
                    info = PlayerDataManager.GetInstance().m_weaponData[1].gunData;
                    is_haved = (info == null);
                    if ((info != null && info.WeaponStar > 6) || GunDataManager.Instance.GetSameGun(1208) > 0)
                        is_haved = true;
                }
                break;
            case BuyManager.EN_KindType.e_FQExchange:
                {
                    info = PlayerDataManager.GetInstance().m_weaponData[2].gunData;
                    is_haved = (info == null);
                    if ((info != null && info.WeaponStar > 6) || GunDataManager.Instance.GetSameGun(1307) > 0)
                        is_haved = true;
                }
                break;
                
               
            case BuyManager.EN_KindType.e_BladeGirl:
                is_haved = SaveManager.Instance.HaveRole((ObscuredInt)302);
                break;
            case BuyManager.EN_KindType.e_QueenBee:
                is_haved = SaveManager.Instance.HaveRole((ObscuredInt)304);
                break;
            case BuyManager.EN_KindType.e_YueGirl:
                is_haved = SaveManager.Instance.HaveRole((ObscuredInt)303);
                break;
            case BuyManager.EN_KindType.e_Drone3:
                is_haved = SaveManager.Instance.HaveDrone((ObscuredInt)202);
                break;
            case BuyManager.EN_KindType.e_Drone4:
                is_haved = SaveManager.Instance.HaveDrone((ObscuredInt)203);
                break;
            case BuyManager.EN_KindType.e_Drone5:
                is_haved = SaveManager.Instance.HaveDrone((ObscuredInt)204);
                break;
            case BuyManager.EN_KindType.e_GoldNun1:
            case BuyManager.EN_KindType.e_GoldNun2:
            case BuyManager.EN_KindType.e_GoldNun3:
                break;
            default:
                var is_net = good.isNet;

                // 不能购买多个的物件的判断
                if (is_net <= 0)
                {
                    if (save.m_count > 0)
                        is_haved = true;
                }
                break;
        }
        return is_haved;
    }

    /// <summary>
    /// 获取当前所有已经购买物品的sdk标识
    /// </summary>
    /// <returns></returns>
    public string GetALLBoughtSdkPoints()
    {
        StringBuilder strBuiler = new StringBuilder();
        //获取目前sdk区域的标识
        string sdk = string.Format("Sdk_buy_{0}", ((int)SdkManager.GetInstance().m_type).ToString());
        string realSdkBuyId;
        Dictionary<string, string> dic = goods.Instance().DataList[0];
        string unitStr = "-1";
        string kindIdStr = "0";
        for (int j = 0; j < goods.Instance().DataList.Count; j++)
        {
            dic = goods.Instance().DataList[j];

            try
            {
                unitStr = dic["unit"];
            }
            catch (System.Exception e) { unitStr = "-1"; }

            GameDefine.EN_UnitType unitT = (GameDefine.EN_UnitType)int.Parse(!string.IsNullOrEmpty(unitStr) ? unitStr : "-1");
            //判断类型是否人民币购买
            if (unitT == GameDefine.EN_UnitType.UnitRMB)
            {
                try
                {
                    kindIdStr = dic["goods_ID"];
                }
                catch (System.Exception e) { kindIdStr = "0"; }
                //类型id
                EN_KindType kindType = (EN_KindType)int.Parse(!string.IsNullOrEmpty(kindIdStr) ? kindIdStr : "0");
                if (IsHavedByKindId(kindType))
                {
                    //具体sdk商品字段
                    try
                    {
                        realSdkBuyId = dic[sdk];
                    }
                    catch (System.Exception e) { realSdkBuyId = "s0"; }
                    realSdkBuyId = realSdkBuyId.Remove(0, 1);
                    if (strBuiler.Length == 0)
                    {
                        strBuiler.Append(realSdkBuyId);
                    }
                    else
                    {
                        strBuiler.Append(",");
                        strBuiler.Append(realSdkBuyId);
                    }
                }
            }
        }
        return strBuiler.ToString();
    }


    /// <summary>
    /// 判断get协议中是否有武器的vip
    /// </summary>
    /// <param name="infoList"></param>
    /// <returns></returns>
    public int[] GoodIsHaveWeapon(List<GameDefine.ObjectInfo> infoList)
    {
        List<int> weaponList = new List<int>();
        for (int i = 0; i < infoList.Count; i++)
        {
            var objectInfo = infoList[i];
            
            if (objectInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                weaponList.Add(infoList[i].objectId);
            }
        }
        return weaponList.ToArray();
    }
    /// <summary>
    /// 判断get协议中是否有武器的vip
    /// </summary>
    /// <param name="infoArray"></param>
    /// <returns></returns>
    public int[] GoodIsHaveWeapon(GameDefine.ObjectInfo[] infoArray)
    {
        List<int> weaponList = new List<int>();
        for (int i = 0; i < infoArray.Length; i++)
        {
            if (infoArray[i].objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                weaponList.Add(infoArray[i].objectId);
            }
        }
        return weaponList.ToArray();
    }

    /// <summary>
    /// 根据购买物品种类id获取相应参数
    /// </summary>
    /// <param name="kindId"></param>
    /// <returns></returns>
    public KindsInfo GetKindsById(EN_KindType kindId)
    {
        KindsInfo kindInfo = new KindsInfo();
        string _content = ConstStringTable.GetNumIntern((int)kindId);
        kindInfo.kindId = (EN_KindType)goods.Instance().getIntById(_content, ("goods_ID"));
        kindInfo.showType = goods.Instance().getIntById(_content, ("show_type"));
        kindInfo.reBuy = goods.Instance().getIntById(_content, ("rebuy")) > 0 ? true : false;
        kindInfo.preName = string.Format("presentUI/{0}", goods.Instance().getById(_content, ("pre_name")));
        kindInfo.decribe = goods.Instance().getById(_content, ("describe"));
        kindInfo.goodDes = goods.Instance().getById(_content, ("word_describe"));
        kindInfo.goodUnit = (GameDefine.EN_UnitType)goods.Instance().getIntById(_content, ("unit"));
        kindInfo.goodPrice = (ObscuredFloat)goods.Instance().getFloatById(_content, ("price"));
        kindInfo.alipayPrice = (ObscuredFloat)goods.Instance().getFloatById(_content, ("price_zfb"));
        kindInfo.wechatPrice = (ObscuredFloat)goods.Instance().getFloatById(_content, ("price_wx"));
        kindInfo.buyLimit = (ObscuredInt)goods.Instance().getIntById(_content, ("buy_limit"));
        kindInfo.isNet = (ObscuredInt)goods.Instance().getIntById(_content, ("net"));
        kindInfo.objList = new List<GameDefine.ObjectInfo>();
        GameDefine.ObjectInfo objInfo = new GameDefine.ObjectInfo();

        for (int i = 1; i <= 8; i++)
        {
            objInfo.objectType = (GameDefine.EN_ObjectType)goods.Instance().getIntById(_content, (string.Format("object_type_{0}", ConstStringTable.GetNumIntern(i))));
            objInfo.objectId = goods.Instance().getIntById(_content, (string.Format("object_ID_{0}", ConstStringTable.GetNumIntern(i))));
            objInfo.objectNum = (ObscuredInt)goods.Instance().getIntById(_content, (string.Format("object_nub_{0}", ConstStringTable.GetNumIntern(i))));
            if (objInfo.objectNum > 0)
            {
                kindInfo.objList.Add(objInfo);
            }
        }
        HStoreData storeData = GetHStoreData(kindInfo.kindId);
        if (storeData != null)
        {
            kindInfo.goodPrice = (float)storeData.SalePrice;
        }
        return kindInfo;
    }
    /// <summary>
    /// 获取kindinfo但不获取服务器礼包价格
    /// </summary>
    /// <param name="kindId"></param>
    /// <returns></returns>
    public KindsInfo GetKindsByIdNoServer(EN_KindType kindId)
    {
        KindsInfo kindInfo = new KindsInfo();
        string _content = ConstStringTable.GetNumIntern((int)kindId);
        kindInfo.kindId = (EN_KindType)goods.Instance().getIntById(_content, ("goods_ID"));
        kindInfo.showType = goods.Instance().getIntById(_content, ("show_type"));
        kindInfo.reBuy = goods.Instance().getIntById(_content, ("rebuy")) > 0 ? true : false;
        kindInfo.preName = string.Format("presentUI/{0}", goods.Instance().getById(_content, ("pre_name")));
        kindInfo.decribe = goods.Instance().getById(_content, ("describe"));
        kindInfo.goodDes = goods.Instance().getById(_content, ("word_describe"));
        kindInfo.goodUnit = (GameDefine.EN_UnitType)goods.Instance().getIntById(_content, ("unit"));
        kindInfo.goodPrice = (ObscuredFloat)goods.Instance().getFloatById(_content, ("price"));
        kindInfo.buyLimit = (ObscuredInt)goods.Instance().getIntById(_content, ("buy_limit"));
        kindInfo.objList = new List<GameDefine.ObjectInfo>();
        GameDefine.ObjectInfo objInfo = new GameDefine.ObjectInfo();

        for (int i = 1; i <= 5; i++)
        {
            objInfo.objectType = (GameDefine.EN_ObjectType)goods.Instance().getIntById(_content, (string.Format("object_type_{0}", ConstStringTable.GetNumIntern(i))));
            objInfo.objectId = goods.Instance().getIntById(_content, (string.Format("object_ID_{0}", ConstStringTable.GetNumIntern(i))));
            objInfo.objectNum = (ObscuredInt)goods.Instance().getIntById(_content, (string.Format("object_nub_{0}", ConstStringTable.GetNumIntern(i))));
            if (objInfo.objectNum > 0)
            {
                kindInfo.objList.Add(objInfo);
            }
        }
        return kindInfo;

    }
    /// <summary>
    /// 根据购买的物品计费ID获取物品ID
    /// </summary>
    /// <param name="buyId"></param>
    /// <returns></returns>
    public EN_KindType GetKindIdByBuyId(string buyId)
    {
        EN_KindType kindID = EN_KindType.e_Null;
        //获取目前sdk区域的标识
        string sdk = string.Format("Sdk_buy_{0}", ((int)SdkManager.GetInstance().m_type).ToString());
        Dictionary<string, string> dic = goods.Instance().DataList[0];
        string realSdkBuyId = "s0";
        for (int j = 0; j < goods.Instance().DataList.Count; j++)
        {
            dic = goods.Instance().DataList[j];
            try
            {
                realSdkBuyId = dic[sdk];
            }
            catch (System.Exception e) { realSdkBuyId = "s0"; }
            realSdkBuyId = !string.IsNullOrEmpty(realSdkBuyId) ? realSdkBuyId.Remove(0, 1) : "s0";
            if (realSdkBuyId == buyId)
            {
                try
                {
                    realSdkBuyId = dic["goods_ID"];
                }
                catch (System.Exception e) { realSdkBuyId = "0"; }
                realSdkBuyId = !string.IsNullOrEmpty(realSdkBuyId) ? realSdkBuyId : "0";
                kindID = (EN_KindType)int.Parse(realSdkBuyId);
                break;
            }
        }
        return kindID;
    }
    /// <summary>
    /// 根据物品ID获取计费ID
    /// </summary>
    /// <param name="kindId"></param>
    /// <returns></returns>
    public string GetBuyIdBuKindId(EN_KindType kindId)
    {
        string _content = ((int)kindId).ToString();
        string sdk = "Sdk_buy_" + ((int)SdkManager.GetInstance().m_type).ToString();
        string realSdkBuyId = goods.Instance().getById(_content, sdk);
        realSdkBuyId = realSdkBuyId.Remove(0, 1);
        return realSdkBuyId;
    }
    //第一次买钻石的判断
    public void IsFirstBuyDiamond(KindsInfo kindInfo)
    {
        if (kindInfo.kindId == BuyManager.EN_KindType.e_BigBigDiamond ||
            kindInfo.kindId == BuyManager.EN_KindType.e_BigDiamond ||
            kindInfo.kindId == BuyManager.EN_KindType.e_SmallDiamond ||
            kindInfo.kindId == BuyManager.EN_KindType.e_VeryBigDiamond)
        {

            if (SaveManager.Instance.CheckFirstBuyDiamond())
            {
                string rewardid = goods.Instance().getById(((int)kindInfo.kindId).ToString(), "reward_ID");
                if (!rewardid.Equals("-1"))
                {
                    int rewardnum = reward.Instance().getIntById(rewardid, "reward_nub");
                    GameDefine.ObjectInfo objInfo = new GameDefine.ObjectInfo();
                    for (int i = 1; i <= rewardnum; i++)
                    {

                        objInfo.objectType = (GameDefine.EN_ObjectType)reward.Instance().getIntById(rewardid, (string.Format("reward_type{0}", i)));
                        objInfo.objectId = reward.Instance().getIntById(rewardid, (string.Format("reward_ID{0}", i)));
                        objInfo.objectNum = (ObscuredInt)reward.Instance().getIntById(rewardid, (string.Format("reward_number{0}", i)));
                        AddObjectManager.Instance.AddObjectByObjectInfo(objInfo, 0);
                    }
                }
                SaveManager.Instance.FirstBoughtDiamond();
            }
        }
    }
    //添加购买的物品
    /// <summary>
    /// 添加购买的物品
    /// </summary>
    /// <param name="kindInfo"></param>
    /// <param name="from"></param>
    public void AddItem(KindsInfo kindInfo, DataReportManager.EN_ITEMSOURCE from)
    {
        foreach (GameDefine.ObjectInfo obj in kindInfo.objList)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(obj, (int)from);
        }
    }

    public void AddItem(EN_KindType kindId)
    {
        KindsInfo kindInfo = GetKindsById(kindId);
        AddItem(kindInfo, DataReportManager.EN_ITEMSOURCE.ITEM_WHERE);

    }
    /// <summary>
    /// 钻石返利
    /// </summary>
    /// <param name="kindInfo"></param>
    public void DiamondRebate(KindsInfo kindInfo)
    {

    }
    /// <summary>
    /// 添加购买的物品
    /// </summary>
    /// <param name="kindId"></param>
    /// <param name="from"></param>
    public void AddObject(EN_KindType kindId, DataReportManager.EN_ITEMSOURCE from = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP)
    {

        if (kindId == EN_KindType.e_Null)
        {
            return;
        }
        SGood save = SaveManager.Instance.LoadSGoodById((int)kindId);
        KindsInfo kindInfo = GetKindsById(kindId);

        IsFirstBuyDiamond(kindInfo);
        AddItem(kindInfo, from);
        SaveManager.Instance.RecodeBuyCount(save, 1);
        BuyReturn();
        if (kindId == EN_KindType.e_NewBiePre)
        {
            SaveManager.saveNewBiePresent();
        }
        if (kindId == EN_KindType.e_VIPPre || kindId == EN_KindType.e_TestVip)
        {
            SaveManager.saveVIPPresent();
            DRAccount.addTag("vip", string.Empty);
        }
        if (kindId == EN_KindType.e_ReBornPre || kindId == EN_KindType.e_CheapReborn)
        {
            PlayerPrefs.SetInt("GameFirstReBorn", save.m_count);
            PopUiManager.GetInstance().m_isReborn = true;
        }
        if (kindId == EN_KindType.e_PVPReborn)
        {
            PopUiManager.GetInstance().m_isReborn = true;
        }

        if (kindId == EN_KindType.e_OnceMaxLevel)
        {
            if (OnceUpgrade == 2)
            {
                EquipManager.Instance.OnceUpgradeMax();
            }
        }
        if (kindId == EN_KindType.e_LQExchange)
        {
            SingletonCS<WeaponExchangeManager>.Instance.ExchangeNewGun((int)PlayerDataManager.GetInstance().m_weaponData[0].gunData.WeaponID, 1106);
        }
        if (kindId == EN_KindType.e_GSExchange)
        {
            SingletonCS<WeaponExchangeManager>.Instance.ExchangeNewGun((int)PlayerDataManager.GetInstance().m_weaponData[1].gunData.WeaponID, 1208);
        }
        if (kindId == EN_KindType.e_FQExchange)
        {
            SingletonCS<WeaponExchangeManager>.Instance.ExchangeNewGun((int)PlayerDataManager.GetInstance().m_weaponData[2].gunData.WeaponID, 1307);
        }

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);

        int[] Warray = GoodIsHaveWeapon(kindInfo.objList);
        if (Warray.Length > 0)
        {
            PushManager.PushWeaponTip(Warray, EN_WEAPONTIPTYPE.e_BuySuccess);
        }
        else if (kindId == EN_KindType.e_EQUIPALLMAX || kindId == EN_KindType.e_TestZhuangBeiMax)
        {
            EquipDataManager.Instance.OnceUpgradeAllMax();
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuyEquipUpSuccess, true);
        }
        else if (kindId == EN_KindType.e_ThreeStarExchange ||
                 kindId == EN_KindType.e_FourStarExchange ||
                 kindId == EN_KindType.e_FiveStarExchange ||
                 kindId == EN_KindType.e_SixStarExchange)
        {

        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SuccessBuyBoard, false);
        }

        if (kindId == EN_KindType.e_GoldNun1 || kindId == EN_KindType.e_GoldNun2 || kindId == EN_KindType.e_GoldNun3)
        {
            GoldenStatic.AddFightNum();
        }
        OnceUpgrade = 0;
    }

    public void AddObjByCdkey(GameDefine.EN_ObjectType type, int id, int num)
    {

        GameDefine.ObjectInfo oneObject = new GameDefine.ObjectInfo();
        switch (type)
        {
            case GameDefine.EN_ObjectType.ObjectDiamond:
                oneObject.objectType = type;
                oneObject.objectNum = (ObscuredInt)num;
                oneObject.objectId = id;
                AddObjectManager.Instance.AddObjectByObjectInfo(oneObject, 15);
                break;
            case GameDefine.EN_ObjectType.ObjectGold:
                oneObject.objectType = type;
                oneObject.objectNum = (ObscuredInt)num;
                oneObject.objectId = id;
                AddObjectManager.Instance.AddObjectByObjectInfo(oneObject, 15);
                break;
            case GameDefine.EN_ObjectType.ObjectHonor:
                oneObject.objectType = type;
                oneObject.objectNum = (ObscuredInt)num;
                oneObject.objectId = id;
                AddObjectManager.Instance.AddObjectByObjectInfo(oneObject, 15);
                break;
            case GameDefine.EN_ObjectType.ObjectItem:
                oneObject.objectType = type;
                oneObject.objectNum = (ObscuredInt)num;
                oneObject.objectId = id;
                AddObjectManager.Instance.AddObjectByObjectInfo(oneObject, 15);
                break;
            case GameDefine.EN_ObjectType.ObjectEnergy:
                EnergyMgr.Instance.AddEnergy(num);
                DataReportManager.instance.getEnergy(1, num);
                break;
            case GameDefine.EN_ObjectType.ObjectWeapen:
                if (id == 1201)
                {
                    GuideManager.Instance().SetGuideModeStatus(3);
                }
                WeaponDataManager.instance.weaponUnLock(id);
                break;
            case GameDefine.EN_ObjectType.ObjectVip:
                if (num > 0)
                {
                    SaveManager.saveVIPPresent();
                }
                break;
            case GameDefine.EN_ObjectType.ObjectEquipUpMax:
                if (num > 0)
                {
                    EquipDataManager.Instance.OnceUpgradeAllMax();
                }
                break;
            case GameDefine.EN_ObjectType.ObjectModel:
                if (num > 0)
                {
                    SaveManager.Instance.SaveRoleData((ObscuredInt)id);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectDrone:
                if (num > 0)
                {
                    SaveManager.Instance.IntializeDrone((ObscuredInt)id);
                }
                break;
            default:
                break;
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
    /// <summary>
    /// 添加购买的物品
    /// </summary>
    /// <param name="buyId"></param>
    public void AddObject(string buyId)
    {
        EN_KindType kindId = GetKindIdByBuyId(buyId);
        KindsInfo kindInfo = GetKindsById(kindId);
        if (CurBuyKindType == EN_KindType.e_LQExchange ||
               CurBuyKindType == EN_KindType.e_GSExchange ||
               CurBuyKindType == EN_KindType.e_FQExchange)
        {
            KindsInfo curkindInfo = BuyManager.GetInstance().GetKindsById(CurBuyKindType);
            
            if (curkindInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
            {
                SaveManager.Instance.SaveCostMoney(kindInfo.goodPrice);

                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("newpay_paycount", 0) + 1);
                LevelEvaluating.Instance.SendPaytoSDK();
            }
            //军衔礼包购买这个是不走这个的
            if (curkindInfo.isNet <= 0)
            {
                AddObject(CurBuyKindType);
            }else
            {
                SaveManager.Instance.SaveHonorCostMoney(kindInfo.goodPrice);
            }
        }
        else
        {
            //统一在付费的地方计算累计付费
            if (kindInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
            {
                SaveManager.Instance.SaveCostMoney(kindInfo.goodPrice);

                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("newpay_paycount", 0) + 1);
                LevelEvaluating.Instance.SendPaytoSDK();
            }
            if (kindInfo.isNet <= 0)
            {
                AddObject(kindId);
            }
            else
            {


                SaveManager.Instance.SaveHonorCostMoney(kindInfo.goodPrice);
            }
            
        }
        AccumulativeMag.Internals.AddAccumulativeMoney(kindInfo);
    }
    /// <summary>
    /// 补充发货
    /// </summary>
    /// <param name="buyID"></param>
    public void SupplyObject(string buyID)
    {
        EN_KindType kindId = GetKindIdByBuyId(buyID);
        if (kindId == EN_KindType.e_Null)
        {
            return;
        }
        KindsInfo kindInfo = GetKindsById(kindId);
        DataReportManager.instance.DataEyeForBuy(kindId, 46);
        if (!IsHavedByKindId(kindId))
        {
            AddItem(kindInfo, DataReportManager.EN_ITEMSOURCE.ITEM_SUPPLY);
        }
        if (kindInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
        {
            SaveManager.Instance.SaveCostMoney(kindInfo.goodPrice);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("newpay_paycount", CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("newpay_paycount", 0) + 1);
            LevelEvaluating.Instance.SendPaytoSDK();
        }

    }

    /// <summary>
    /// 补充发货处理
    /// </summary>
    public void SupplyProccess()
    {
        for(int i=0;i<SupplyStrList.Count;i++)
        {
            SupplyObject(SupplyStrList[i]);
        }
    }

    /// <summary>
    /// 减少金额
    /// </summary>
    /// <param name="kindId"></param>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void SubMoney(EN_KindType kindId, GameDefine.EN_UnitType type, float price)
    {
        if (price <= 0)
        {
            return;
        }
        int p = 0;
        switch (type)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                p = (int)price;
                PlayerDataManager.GetInstance().DiamondsChange((ObscuredInt)(-1 * p));
                DataReportManager.instance.useDiamond(kindId, p, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
                break;
            case GameDefine.EN_UnitType.UnitGold:
                p = (int)price;
                PlayerDataManager.GetInstance().MoneyChange((ObscuredInt)(-1 * p));
                int[] idAndType = DataReportManager.instance.GetIdType(kindId);
                DataReportManager.instance.useGold(idAndType[0], p, (int)PlayerDataManager.GetInstance().GoldMoney);
                break;
            default:
                break;
        }
    }
    public void CostMoney(GameDefine.EN_UnitType unit, float price)
    {
        if (price <= 0)
        {
            return;
        }
        int p = 0;
        switch (unit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                p = (int)price;
                PlayerDataManager.GetInstance().DiamondsChange((ObscuredInt)(-1 * p));
                break;
            case GameDefine.EN_UnitType.UnitGold:
                p = (int)price;
                PlayerDataManager.GetInstance().MoneyChange((ObscuredInt)(-1 * p));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 功能商店购买
    /// </summary>
    /// <param name="kindId"></param>
    /// <param name="type"></param>
    /// <param name="price"></param>
    public void ShopBuy(EN_KindType kindId, GameDefine.EN_UnitType type, float price, DataReportManager.EN_ITEMSOURCE from)
    {
        AddObject(kindId, from);
        SubMoney(kindId, type, price);
    }

    /// <summary>
    /// 商店pay购买
    /// </summary>
    /// <param name="kindId">种类id</param>
    /// <param name="pay">sdk付费命名约定，</param>
    public void ShopBuy(EN_KindType kindId, string posID ="0", EN_PAYMENT pay= EN_PAYMENT.SDK)
    {
        CurBuyKindType = kindId;//记录购买礼包的类型
        if (IsOutUpLine(kindId))
        {
            return;
        }
        m_count++;
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_googlePlay)
        {
            SdkManager.GetInstance().BuyCallBack(GetBuyIdBuKindId(GetOppsiteID(kindId)), "1", "0", "free", string.Empty);
        }
        else
        {
            pay = (pay == EN_PAYMENT.SDK) ? NewPayManager.Instance.GetSdkName() : pay;//如果是sdk付费则取当前设定下的付费类型
            EN_KindType kindIdSdk = GetOppsiteID(kindId);
            string buyId = GetBuyIdBuKindId(kindIdSdk);
            SdkManager.GetInstance().Buy(buyId, posID, (int)pay);
        }
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
        }
        PresentModel.m_isDeficiency = false;
    }
    /// <summary>
    /// 计费点转换
    /// </summary>
    /// <param name="kindId"></param>
    /// <returns></returns>
    public EN_KindType GetOppsiteID(EN_KindType kindId)
    {
        switch (kindId)
        {
            case EN_KindType.e_LQExchange:
                return SingletonCS<WeaponExchangeManager>.Instance.GetPayIDByStar((int)PlayerDataManager.GetInstance().m_weaponData[0].gunData.WeaponStar);
            case EN_KindType.e_GSExchange:
                return SingletonCS<WeaponExchangeManager>.Instance.GetPayIDByStar((int)PlayerDataManager.GetInstance().m_weaponData[1].gunData.WeaponStar);
            case EN_KindType.e_FQExchange:
                return SingletonCS<WeaponExchangeManager>.Instance.GetPayIDByStar((int)PlayerDataManager.GetInstance().m_weaponData[2].gunData.WeaponStar);
            default:
                return kindId;
        }
    }
    /// <summary>
    /// 判断购买是否超出上限
    /// </summary>
    /// <param name="kindId"></param>
    /// <returns></returns>
    public bool IsOutUpLine(EN_KindType kindId)
    {
        bool meetCondition = false;
        GameDefine.ObjectInfo info;
        for (int i = 0; i < GetKindsById(kindId).objList.Count; i++)
        {
            var curKind = GetKindsById(kindId);
            info = curKind.objList[i];
            if (meetCondition == true)
            {
                break;
            }
            else
            {
                switch (info.objectType)
                {
                    case GameDefine.EN_ObjectType.ObjectDiamond:
                        if (((int)PlayerDataManager.GetInstance().Diamonds + (int)info.objectNum) > 9999999)
                        {
                            meetCondition = true;
                            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "钻石已达上限，无法继续购买", false, 0);
                        }
                        break;
                    case GameDefine.EN_ObjectType.ObjectGold:
                        {
                            if ((int)PlayerDataManager.GetInstance().GoldMoney + (int)info.objectNum > 9999999)
                            {
                                meetCondition = true;
                                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "金币已达上限，无法继续购买", false, 0);
                            }
                        }
                        break;
                }
            }
        }
        return meetCondition;
    }
    /// <summary>
    /// 功能商店购买
    /// </summary>
    /// <param name="kindId"></param>
    /// <param name="from"></param>
    /// <param name="posID"></param>
    public void GoodBuy(EN_KindType kindId, DataReportManager.EN_ITEMSOURCE from, string posID = "0")
    {
        KindsInfo info = GetInstance().GetKindsById(kindId);
        switch (info.goodUnit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                ShopBuy(info.kindId, posID);
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                if (MoneyCheck(info.goodUnit, (float)info.goodPrice, false))
                {
                    ShopBuy(info.kindId, GameDefine.EN_UnitType.UnitDiamond, (float)info.goodPrice, from);
                }
                else
                {
                    SpecialProccess(info);
                }
                break;
            case GameDefine.EN_UnitType.UnitGold:
                if (MoneyCheck(info.goodUnit, info.goodPrice))
                {
                    ShopBuy(info.kindId, GameDefine.EN_UnitType.UnitGold, (float)info.goodPrice, from);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 购买前的一些特殊处理
    /// </summary>
    /// <param name="info"></param>
    private void SpecialProccess(KindsInfo info)
    {
        switch (info.kindId)
        {
            case EN_KindType.e_DRAGON:   //龙枪礼包
                ///界面处理
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LQGift, true);
                break;
            case EN_KindType.e_Phoenix:  //凤枪礼包
                ///界面处理
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FQGift, true);
                break;
            case EN_KindType.e_Thunder:  //雷神礼包
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SixStarSnipe, true);
                break;
            case EN_KindType.e_YellowAK47:
            case EN_KindType.e_YellowM82A1:
                if (GunDataManager.Instance.GetSameGun(1104) <= 0
                    && GunDataManager.Instance.GetSameGun(1204) <= 0)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                }
                else
                {
                    PopUiManager.GetInstance().ShowDiamondGift((float)info.goodPrice);
                }
                break;
            case EN_KindType.e_FRF2:
            case EN_KindType.e_FAL:
                if (GunDataManager.Instance.GetSameGun(1103) <= 0
                    && GunDataManager.Instance.GetSameGun(1202) <= 0)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_EliteGift, true);
                }
                else
                {
                    PopUiManager.GetInstance().ShowDiamondGift((float)info.goodPrice);
                }
                break;
            case EN_KindType.e_QingLong:
                PushManager.Instance.ShowPoint(EN_KindType.e_AzureDragonGift,DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON, false);
                break;
            case EN_KindType.e_Rosefinch:
                PushManager.Instance.ShowPoint(EN_KindType.e_RosefinchGift, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON, false);
                break;
            case EN_KindType.e_Terminator:
                PushManager.Instance.ShowPoint(EN_KindType.e_TenStarGift, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON,false);
                break;
            default:
                //钻石礼包
                PopUiManager.GetInstance().ShowDiamondGift((float)info.goodPrice);
                break;
        }
    }

    
    /// <summary>
    /// 货币检查
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="needPrice"></param>
    /// <returns></returns>
    public bool MoneyCheck(GameDefine.EN_UnitType unit, float needPrice)
    {
        float all;
        switch (unit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                all = needPrice;
                if ((int)PlayerDataManager.GetInstance().Diamonds >= all)
                {
                    return true;
                }
                else
                {
                    //不足标记
                    PresentModel.m_isDeficiency = true;
                    DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINDIAMOND;
                    PopUiManager.GetInstance().ShowDiamondGift(all);
                }
                break;
            case GameDefine.EN_UnitType.UnitGold:
                if ((int)PlayerDataManager.GetInstance().GoldMoney >= needPrice)
                {
                    return true;
                }
                else
                {
                    //不足标记
                    PresentModel.m_isDeficiency = true;
                    DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
                    PopUiManager.GetInstance().ShowGoldGift();
                }
                break;
            default:
                break;
        }
        return false;
    }

    public bool MoneyCheck(GameDefine.EN_UnitType unit, float needPrice, bool isShowPush)
    {
        if (isShowPush)
            return MoneyCheck(unit, needPrice);

        float all;
        switch (unit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                break;
            case GameDefine.EN_UnitType.UnitDiamond:
                all = needPrice;
                if ((int)PlayerDataManager.GetInstance().Diamonds >= all)
                {
                    return true;
                }
                break;
            case GameDefine.EN_UnitType.UnitGold:
                if ((int)PlayerDataManager.GetInstance().GoldMoney >= needPrice)
                {
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// 需要返回的确认添加
    /// </summary>
    /// <param name="info"></param>
    /// <param name="from"></param>
    /// <param name="action"></param>
    public void ReturnSuccessBuy(ref KindsInfo info, DataReportManager.EN_ITEMSOURCE from, System.Action action)
    {
        this.m_successBack = action;
        this.m_from = (int)from;
        this.m_goodList.Add(info);
    }
    /// <summary>
    /// 返还确认给行列
    /// </summary>
    private void BuyReturn()
    {
        for (int i = 0; i < this.m_goodList.Count; i++)
        {
            if (this.m_goodList[i].goodUnit == GameDefine.EN_UnitType.UnitDiamond)
            {
                ObscuredInt diamond = (ObscuredInt)(int)((float)this.m_goodList[i].goodPrice);
                if (PlayerDataManager.GetInstance().DiamondsChange((ObscuredInt)(-(int)diamond)))
                {
                    this.AddItem(this.m_goodList[i], (DataReportManager.EN_ITEMSOURCE)this.m_from);
                    SGood save = SaveManager.Instance.LoadSGoodById((int)this.m_goodList[i].kindId);

                    SaveManager.Instance.RecodeBuyCount(save, 1);
                }
            }
        }
        if (this.m_successBack != null)
        {
            this.m_successBack.Invoke();
        }
        this.ClearReturnBuy();
    }

    /// <summary>
    /// 清楚返还给行
    /// </summary>
    public void ClearReturnBuy()
    {
        this.m_successBack = null;
        this.m_from = -1;
        this.m_goodList.Clear();
    }

    public void HStoreInit()
    {
        if (hStoreList == null)
        {
            hStoreList = new List<HStoreData>();
        }
        hStoreList.Clear();
    }

    public void AddHStoreData(HStoreData data)
    {
        hStoreList.Add(data);
    }

    public HStoreData GetHStoreData(EN_KindType kindID)
    {
        if (hStoreList == null)
        {
            return null;
        }
        int count = hStoreList.Count;
        HStoreData storeData = null;
        for (int i = 0; i < count; i++)
        {
            if (kindID == hStoreList[i].KindID)
            {
                storeData = hStoreList[i];
            }
        }
        return storeData;
    }
}
