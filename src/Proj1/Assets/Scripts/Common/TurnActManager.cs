/*
 * Holds shared turntable state in a lazily created singleton: the latest activity config and the
 * last drawn prize, both set by the turntable panel. NewActJudge sets item 7002 to zero when the
 * server reports a batch id different from the saved one. HaveSpecialItem tells whether the player
 * already owns a prize, and ShowPoint opens a purchase panel.
 */
using UnityEngine;

public class TurnActManager
{
    private static TurnActManager m_instance = null;

    private static readonly object lockHelper = new object();

    private pvp.TurntableActiveInfo m_turnActivityInfo;

    public static TurnActManager Instance
    {
        get
        {
            // Double-checked locking. The outer check skips the lock once the instance exists, and
            // the inner check stops two threads that both saw null from creating two instances.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new TurnActManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public pvp.TurntableActiveInfo TurnActivityInfo
    {
        get { return m_turnActivityInfo; }
        set { m_turnActivityInfo = value; }
    }

    private pvp.JackpotGoodsInfo m_awardInfo;//抽到的奖品信息

    public pvp.JackpotGoodsInfo AwardInfo
    {
        get { return m_awardInfo; }

        set { m_awardInfo = value; }
    }

    /// <summary>
    /// 判断是否是新的活动
    /// </summary>
    /// <param name="res"></param>
    public void NewActJudge(pvp.GetActiveInfoRes res)
    {
        if(SaveManager.Instance.GetTurnActID()!= res.newest_active_id)//这次活动的批次ID与上次记录的不一致时重置抽奖券
        {
            SaveManager.Instance.SaveTurnActID(res.newest_active_id);//记录新活动的批次ID
            ItemManager.instance.SetItemNum(7002, 0);
        }
    }

    /// <summary>
    /// 是否有奖品
    /// </summary>
    /// <param name="_itemType"></param>
    /// <param name="_weaponID"></param>
    /// <returns></returns>
    public bool HaveSpecialItem(GameDefine.EN_ObjectType _itemType, int _weaponID = 0)
    {
        // The model and drone checks use the fixed ids 302 and 201 and ignore _weaponID. Only the
        // weapon check looks up _weaponID, and any other type returns false.
        switch (_itemType)
        {
            case GameDefine.EN_ObjectType.ObjectModel:
                if (SaveManager.Instance.HaveRole(302))
                    return true;
                break;
            case GameDefine.EN_ObjectType.ObjectDrone:
                if (SaveManager.Instance.HaveDrone(201))
                    return true;
                break;
            case GameDefine.EN_ObjectType.ObjectWeapen:
                if (WeaponDataManager.instance.IsNoHaveGunById(_weaponID) == false)
                    return true;
                break;
            default:
                break;
        }
        return false;
    }

    public GameObject ShowPoint(BuyManager.EN_KindType type, bool isPause = false)
    {
        GameObject shopCanvas = PresentModel.ShowAndCreate(type);
        // Pauses only when asked to and a panel was actually created. The panel is returned in
        // either case, possibly null.
        if (isPause && shopCanvas != null)
        {
            PauseGameManager.Instance().PauseGame();
        }
        return shopCanvas;
    }
}
