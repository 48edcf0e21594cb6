/*
 * Drives one perk slot on a drone panel. getData stores the drone id, level and slot number, then
 * RefreshUI either shows the unlock requirement or loads the slot's perk from PlayerPrefs, rolling
 * a B-grade perk on first view. The reset button runs OnReset, which may raise a confirmation
 * popup whose CUSTOM_CONFIRM event comes back to ConfirmReset; that method rerolls, saves and
 * redraws through Reset. Reset also sets m_cost, which RefreshCost colours against the diamond
 * balance whenever player data changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DronePerk : MonoBehaviour
{
    private Text m_name;
    private Text m_des;
    private Text m_costNum;
    private Text m_levelText;
    private Text m_lockText;
    private GameObject m_lock;

    private Button m_resetButton;

    //潜能ID
    private ObscuredString m_perkID;
    //花费
    private ObscuredInt m_cost;
    //无人机ID
    private ObscuredInt m_droneID;
    //无人机等级
    private ObscuredInt m_droneLevel;
    //潜能编号
    private ObscuredInt m_perkNum;

    void Awake()
    {
        m_name = transform.Find("Name").GetComponent(typeof(Text)) as Text;
        m_des = transform.Find("Des").GetComponent(typeof(Text)) as Text;
        m_costNum = transform.Find("ResetButton/ResetNum").GetComponent(typeof(Text)) as Text;
        m_levelText = transform.Find("Level").GetComponent(typeof(Text)) as Text;
        m_lockText = transform.Find("Lock/LockText").GetComponent(typeof(Text)) as Text;
        m_lock = transform.Find("Lock").gameObject;
        m_resetButton = transform.Find("ResetButton").GetComponent(typeof(Button)) as Button;
    }

    void OnEnable() 
    {
        // These handlers are registered here and removed in OnDisable, so hidden slots neither
        // redraw nor answer confirm events.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, new vp_GlobalCallback(RefreshCost));
        vp_GlobalEvent<ObscuredInt>.Register(EventName.CUSTOM_CONFIRM, ConfirmReset);
        m_resetButton.onClick.AddListener(OnReset);
    }

    void OnDisable() 
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, new vp_GlobalCallback(RefreshCost));
        vp_GlobalEvent<ObscuredInt>.Unregister(EventName.CUSTOM_CONFIRM, ConfirmReset);
        m_resetButton.onClick.RemoveAllListeners();
    }

    public void getData(ObscuredInt _droneID ,ObscuredInt _droneLevel, ObscuredInt _perkNum) 
    {
        m_droneID = _droneID;
        m_droneLevel = _droneLevel;
        m_perkNum = _perkNum;

        RefreshUI();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefreshUI() 
    {
        if (m_resetButton == null) 
        {
            // getData can arrive before Awake has run, for example while the object is inactive,
            // so the widgets are cached on demand.
            Awake();
        }

        // The unlock level is read from the drone's uac row under pupils_lock_ plus the slot
        // number, for example pupils_lock_2 for slot 2.
        ObscuredInt needLevels = (ObscuredInt)uac.Instance().getIntById(m_droneID.ToString(), "pupils_lock_" + m_perkNum);

        //判断等级是否足够
        if (m_droneLevel < needLevels) 
        {
            ShowDes(false);
            m_lockText.text = string.Format("需要无人机达到{0}级解锁",needLevels);
        }
        else 
        {
            ShowDes(true);
            //刷新当前潜力
            m_perkID = PlayerPrefs.GetString("DronePerk" + m_droneID + m_perkNum);

            // The key joins the drone id and the slot number, so drone 3, slot 2 gives
            // DronePerk32; an empty value means no perk has been rolled yet.
            if (string.IsNullOrEmpty(m_perkID))
            {
                RandomPerk(true);

                //保存到PlayerPerfs中
                PlayerPrefs.SetString("DronePerk" + m_droneID + m_perkNum, m_perkID);
            }
            Reset(m_perkID);
            RefreshCost();
        }
    }

    void OnReset() 
    {
        if (DroneLevelManager.Instance.IsDiamondEnough(m_cost))
        {
            // Ids 11 to 15 form the top band, so resetting one asks first; the popup carries
            // m_perkNum so that only this slot responds.
            if (int.Parse(m_perkID) > 10 && int.Parse(m_perkID) <= 15)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm, "您已获得最高级'S级'潜能，确定重置吗？", false, m_perkNum);
            }
            else 
            {
                ConfirmReset(m_perkNum);
            }
        }
        else 
        {
            PopUiManager.GetInstance().ShowDiamondGift((float)m_cost);
        }
        RefreshCost();
    }

    private void ConfirmReset(ObscuredInt _id) 
    {
        // Every enabled slot hears CUSTOM_CONFIRM, so the payload is matched against this slot's
        // number.
        if (_id != m_perkNum) 
        {
            return;
        }
        // Unlike the first roll, this one draws from all grades.
        RandomPerk(false);

        //保存到PlayerPerfs中
        PlayerPrefs.SetString("DronePerk" + m_droneID + m_perkNum, m_perkID);

        DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DroneRefreshPerk,m_cost,PlayerDataManager.GetInstance().GoldMoney - m_cost);

        Reset(m_perkID);
    }
    /// <summary>
    /// 刷新信息
    /// </summary>
    /// <param name="_perkID"></param>
    private void Reset(ObscuredString _perkID) {
        ObscuredString color = string.Empty;
        // Ids up to 5 are shown green, 6 to 10 blue and anything above 10 purple; the chosen
        // string is a format whose {0} receives the text.
        if (int.Parse(_perkID) <= 5)
        {
            color = "<color=#00FF00>{0}</color>";
        }
        else if (int.Parse(_perkID) <= 10)
        {
            color = "<color=#02B9F6>{0}</color>";
        }
        else 
        {
            color = "<color=#DC51FF>{0}</color>";
        }

        ObscuredString level = uac_pupils.Instance().getById(_perkID, "pupils_lv");
        m_levelText.text = string.Format(color, level);

        // pupils_nub is a fraction shown as a percentage, so 0.5 becomes 50%.
        ObscuredString describe = uac_pupils.Instance().getById(_perkID, "pupils_describe") + (uac_pupils.Instance().getFloatById(_perkID, "pupils_nub") * 100).ToString() + "%";
        m_des.text = string.Format(color, describe);

        m_costNum.text = uac_pupils.Instance().getById(_perkID, "pupils_cost");
        // The reroll price is taken from the current perk's row, so it changes whenever the perk
        // changes.
        m_cost = uac_pupils.Instance().getIntById(_perkID,  "pupils_cost");
    }

    private void ShowDes(bool _show) 
    {
        m_lock.gameObject.SetActive(!_show);
        m_levelText.gameObject.SetActive(_show);
        m_des.gameObject.SetActive(_show);
        m_resetButton.gameObject.SetActive(_show);
    }

    /// <summary>
    /// 随机生成一个潜能
    /// </summary>
    void RandomPerk(bool _firstPerk) 
    {
        // Weighted pick: the first pass sums the weights of eligible rows, and the second takes
        // the row whose cumulative range [temp, nextTemp) holds the roll. With weights 10, 20, 30
        // and a roll of 15, row 0 covers 0–9 and row 1 covers 10–29, so row 1 is chosen and its id
        // is "2".
        ObscuredString perkID = null;
        ObscuredInt totalWeight = 0;
        for (int i = 0; i < uac_pupils.Instance().num(); i++) 
        {
            if (_firstPerk)
            {
                //如果为初始化,只选择b级
                if (uac_pupils.Instance().get(i, "pupils_lv") == "B")
                {
                    totalWeight += uac_pupils.Instance().getInt(i, "pupils_weight");
                }
            }
            else 
            {
                totalWeight += uac_pupils.Instance().getInt(i, "pupils_weight");
            }
        }

        // With int bounds Random.Range excludes the maximum, so the roll lies between 0 and
        // totalWeight - 1.
        ObscuredInt weight = UnityEngine.Random.Range(0, totalWeight);

        ObscuredInt temp = 0;
        ObscuredInt nextTemp = 0;
        // This pass adds every row's weight, whatever its grade.
        for (int i = 0; i < uac_pupils.Instance().num(); i++) 
        {
            nextTemp = temp + uac_pupils.Instance().getInt(i, "pupils_weight");
            if (weight >= temp && weight < nextTemp)
            {
                // Perk ids are row indexes counted from 1.
                perkID = (i + 1).ToString();
                break;
            }
            temp += uac_pupils.Instance().getInt(i, "pupils_weight");
        }

        // If the roll matches the perk already held, it is retried over all grades until a
        // different id comes up.
        if (m_perkID == perkID)
        {
            RandomPerk(false);
        }
        else 
        {
            m_perkID = perkID;
        }
    }

    /// <summary>
    /// 刷新砖石消耗颜色
    /// </summary>
    private void RefreshCost() 
    {     
        // The cost is shown in red when the player holds fewer diamonds than it asks for, and in
        // white otherwise.
        if (m_cost > PlayerDataManager.GetInstance().Diamonds)
        {
            m_costNum.text = string.Format("<color=#ff0000>{0}</color>",m_cost);            
        }
        else 
        {
            m_costNum.text = string.Format("<color=#ffffff>{0}</color>",m_cost);
        }
    }
}
