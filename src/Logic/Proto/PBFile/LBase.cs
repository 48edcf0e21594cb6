/*
 * Drives a base-robbery screen and the popups that report its outcomes. BaseRob loads the player
 * state and two ranking lists from the server into BaseManager, then rebuilds up to five item
 * prefabs under each of two grid layouts, and its two tab buttons toggle which list and which
 * controls are visible. A refresh requests the rob list first and asks for the robber list only
 * after a zero status, and only then redraws both grids and the free-rob counter.
 * BaseRobSuccessBoard shows a won haul and credits gold and diamonds to the player.
 * BaseRobbedNoticeBoard listens for a global event and lists losses through BaseRobbedNoticeItem
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseRob : MonoBehaviour
{
    /// <summary>
    /// Floor for the displayed free-rob count; at or below it the refresh button is disabled.
    /// </summary>
    private const int m_minCount = 0;
    private Text m_freeRobCount;
    private Text m_robListButtonText;
    private Text m_robberButtonText;
    private Button m_robListButton;
    private Button m_robberButton;
    private Button m_refreshButton;
    private Image m_robListButtonImage;
    private Image m_robberButtonImage;
    private GameObject m_robListObj;
    private GameObject m_robberObj;
    private GameObject m_freeRobObj;
    public GameObject RankItem;
    private GridLayoutGroup m_robListGrid;
    private GridLayoutGroup m_robberGrid;
 
    /// <summary>
    /// Every UI reference is resolved by child path, so renaming or moving these children in the
    /// prefab breaks the lookups with a null reference.
    /// </summary>
    void Awake()
    {
        m_freeRobCount = transform.Find("FreeRob/FreeRobCount").GetComponent<Text>();
        m_robListButtonText = transform.Find("AttackButton/Text").GetComponent<Text>();
        m_robberButtonText = transform.Find("DefenseButton/Text").GetComponent<Text>();
        m_robListButton = transform.Find("AttackButton").GetComponent<Button>();
        m_robberButton = transform.Find("DefenseButton").GetComponent<Button>();
        m_refreshButton = transform.Find("RefreshButton").GetComponent<Button>();
        m_robListButtonImage = transform.Find("AttackButton").GetComponent<Image>();
        m_robberButtonImage = transform.Find("DefenseButton").GetComponent<Image>();
        m_robListObj = transform.Find("AttackScroll").gameObject;
        m_robberObj = transform.Find("DefenseScroll").gameObject;
        m_freeRobObj = transform.Find("FreeRob").gameObject;
        m_robListGrid = transform.Find("AttackScroll/grid").GetComponent<GridLayoutGroup>();
        m_robberGrid = transform.Find("DefenseScroll/grid").GetComponent<GridLayoutGroup>();
    }

    /// <summary>
    /// Builds the grids from whatever BaseManager already holds, then asks the server for fresh
    /// player state, which updates the counter when it returns.
    /// </summary>
    void OnEnable()
    {
        ReceiveRanksInfo();
        GetPlayerState();
        m_robListButton.onClick.AddListener(GotoRobListInfo);
        m_robberButton.onClick.AddListener(GotoRobberInfo);
        m_refreshButton.onClick.AddListener(GetRobListLog);
    }

    /// <summary>
    /// Removing every listener here pairs with the AddListener calls in OnEnable, so toggling the
    /// object does not stack duplicate handlers.
    /// </summary>
    void OnDisable()
    {
        m_robListButton.onClick.RemoveAllListeners();
        m_robberButton.onClick.RemoveAllListeners();
        m_refreshButton.onClick.RemoveAllListeners();
    }

    private void GetPlayerState()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerState);
    }

    /// <summary>
    /// A null decode leaves BaseManager and the counter untouched.
    /// </summary>
    private void OnGetPlayerState(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(_content);
        if (res != null)
        {
            BaseManager.Instance.PlayerInfo = res.player;
            RefreshRobCount();
        }
    }

    public void GotoRobListInfo()
    {
        SwitchLogoState(true);
    }

    public void GotoRobberInfo()
    {
        SwitchLogoState(false);
    }

    /// <summary>
    /// 切换标签 </summary>
    /// <param name="_robList">是否为打劫榜</param>
    public void SwitchLogoState(bool _robList)
    {
        // A null grid means Awake has not filled the references yet, so the lookups are run here
        // before any of them are used.
        if (m_robberGrid == null)
        {
            Awake();//判空 防止场景销毁之前会到这句报错
        }

        if (_robList)
        {
            m_robListButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");
            m_robberButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");
            m_robListButtonText.color = new Color(0, 0, 0);
            m_robberButtonText.color = new Color(255, 255, 255);
            m_robListObj.gameObject.SetActive(true);
            m_robberObj.gameObject.SetActive(false);
            m_freeRobObj.SetActive(true);
            m_refreshButton.gameObject.SetActive(true);
        }
        else
        {
            m_robListButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");
            m_robberButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");
            m_robListButtonText.color = new Color(255, 255, 255);
            m_robberButtonText.color = new Color(0, 0, 0);
            m_robListObj.gameObject.SetActive(false);
            m_robberObj.gameObject.SetActive(true);
            m_freeRobObj.SetActive(false);
            m_refreshButton.gameObject.SetActive(false);
        }
    }

    public void ReceiveRanksInfo()
    {
        RefreshRank();
        RefreshRobCount();
    }

    /// <summary>
    /// Reads BaseManager.Instance.RobListData and RobberData, so callers must store fresh server
    /// data there before calling.
    /// </summary>
    void RefreshRank()
    {
        ClearLog();
        // With 8 entries, i runs 0 to 4 and the break after index 4 leaves five items; with 3
        // entries all three are shown.
        for (int i = 0; i < BaseManager.Instance.RobListData.Count; i++)
        {
            GameObject goRankItem = Instantiate(RankItem) as GameObject;
            goRankItem.transform.SetParent(m_robListGrid.transform);
            goRankItem.transform.localPosition = Vector3.zero;
            goRankItem.transform.localEulerAngles = Vector3.zero;
            goRankItem.transform.localScale = Vector3.one;
            goRankItem.GetComponent<BaseRankItem>().RefreshData(BaseManager.Instance.RobListData[i], true);

            if (i >= 4)//默认只显示5条
                break;
        }

        for (int i = 0; i < BaseManager.Instance.RobberData.Count; i++)
        {
            GameObject goRankItem = Instantiate(RankItem) as GameObject;
            goRankItem.transform.SetParent(m_robberGrid.transform);
            goRankItem.transform.localPosition = Vector3.zero;
            goRankItem.transform.localEulerAngles = Vector3.zero;
            goRankItem.transform.localScale = Vector3.one;
            goRankItem.GetComponent<BaseRankItem>().RefreshData(BaseManager.Instance.RobberData[i],false);

            if (i >= 4)//默认只显示5条
                break;
        }
    }
    /// <summary>
    /// 清空打劫榜与劫镖榜 </summary>
    public void ClearLog()
    {
        // Destroy is deferred to the end of the frame, so childCount stays constant during the
        // loop and the index reaches every child.
        if (m_robListGrid.transform.childCount > 0)
        {
            for (int i = 0; i < m_robListGrid.transform.childCount; i++)
            {
                Destroy(m_robListGrid.transform.GetChild(i).gameObject);
            }
        }
        if (m_robberGrid.transform.childCount > 0)
        {
            for (int i = 0; i < m_robberGrid.transform.childCount; i++)
            {
                Destroy(m_robberGrid.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// BaseRobNumber 3 shows "3" and enables refresh; -2 or 0 shows "0" and disables it, so
    /// refreshing needs at least one free rob.
    /// </summary>
    public void RefreshRobCount()
    {
        m_freeRobCount.text = BaseManager.Instance.BaseRobNumber.ToString();

        if (BaseManager.Instance.BaseRobNumber <= m_minCount)
        {
            m_freeRobCount.text = m_minCount.ToString();
            m_refreshButton.interactable = false;
        }
        else
        {
            m_refreshButton.interactable = true;
        }
    }
    /// <summary>
    /// Starts the two-step refresh chain; the request carries the player's uid and current attack
    /// and defense power.
    /// </summary>
    private void GetRobListLog()
    {
        uint cmd = 100052u;
        pvp.GetRobListReq req = new pvp.GetRobListReq();
        req.uid = SaveManager.Instance.GetUID();
        req.attack = PVP_PublicMethod.GetWeaponPower();
        req.defend = PVP_PublicMethod.GetDefensePower();

        // The reply is routed to OnGetRobListLog, which must succeed before the second request is
        // sent.
        HttpUtility.Instance.HttpRequest(SERVER_TYPE.SERVER_BATTLE, false, false, cmd, req, OnGetRobListLog);
    }
    private void OnGetRobListLog(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.GetRobListRes>(_content);
        // A null reply or nonzero status stops the chain, so neither list nor the UI changes.
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.RobListData = res.roblist;
            // The robber list is fetched only after the rob list is stored, so the redraw in
            // OnGetRobberLog sees both new lists.
            GetRobberLog();
        }
    }
    private void GetRobberLog()
    {
        uint cmd= 100054u;
        pvp.GetRobbersReq req = new pvp.GetRobbersReq();
        req.uid = SaveManager.Instance.GetUID();

        HttpUtility.Instance.HttpRequest(SERVER_TYPE.SERVER_BATTLE, false, false, cmd, req, OnGetRobberLog);
    }

    private void OnGetRobberLog(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.GetRobbersRes>(_content);
        if (res != null && res.status == 0)
        {
            BaseManager.Instance.RobberData = res.robbers;
            // Redraws both grids together, since RefreshRank clears and rebuilds each one.
            RefreshRank();
            RefreshRobCount();
        }
    }
}

/// <summary>
/// Popup that shows the rewards of a successful robbery and applies them to the player's totals.
/// </summary>
public class BaseRobSuccessBoard : MonoBehaviour
{
    private Text m_goldNUm;
    private Text m_diamondNUm;
    private Text m_honorNUm;
    private Button m_closeButton;
    /// <summary>
    /// Optional action run just before the popup destroys itself.
    /// </summary>
    System.Action m_call;
    void Awake()
    {
        m_goldNUm = transform.Find("BaseRobSuccess/GoldNum").GetComponent<Text>();
        m_diamondNUm = transform.Find("BaseRobSuccess/DiamondNum").GetComponent<Text>();
        m_honorNUm = transform.Find("BaseRobSuccess/HonorNum").GetComponent<Text>();
        m_closeButton = transform.Find("BaseRobSuccess/CloseButton").GetComponent<Button>();
    }

    void OnEnable()
    {
        m_closeButton.onClick.AddListener(Close);
    }

    void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// The callback runs before DestroyImmediate, so it can still touch this object; the object is
    /// gone once Close returns.
    /// </summary>
    private void Close()
    {
        if (m_call != null)
            m_call();
        GameObject.DestroyImmediate(this.gameObject);
    }

    /// <summary>
    /// Uses the Text fields set in Awake, so it must be called after the popup has been activated.
    /// </summary>
    public void SetData(pvp.RobBaseInfo _info, System.Action _callBack = null)
    {
        m_call = _callBack;
        m_goldNUm.text = _info.gold.ToString();
        m_diamondNUm.text = _info.diamond.ToString();
        m_honorNUm.text = _info.honor.ToString();
        // Only positive gold and diamond amounts change the player's totals; honor is shown on
        // screen but credited nowhere here.
        if (_info.gold > 0)
        {
            PlayerDataManager.GetInstance().MoneyChange(_info.gold);
        }
        if (_info.diamond > 0)
        {
            PlayerDataManager.GetInstance().DiamondsChange(_info.diamond);
        }

    }
}

/// <summary>
/// Popup that lists robberies against the player, filled through the global BASE_ROBBED_NOTICE
/// event.
/// </summary>
public class BaseRobbedNoticeBoard : MonoBehaviour
{
    private const int m_maxShowNum = 5;
    private GridLayoutGroup m_grid;
    private Button m_closeButton;
    public GameObject Notice_Item;
    void Awake()
    {
        m_grid = transform.Find("ContentBG/ScrollRect/Grid").GetComponent<GridLayoutGroup>();
        m_closeButton = transform.Find("CloseButton").GetComponent<Button>();
    }

    void OnEnable()
    {
        // Closing destroys the parent object, taking down whatever container holds this board.
        m_closeButton.onClick.AddListener(() => { GameObject.DestroyImmediate(this.transform.parent.gameObject); });

        // The board receives data only while enabled; OnDisable unregisters the same handler so a
        // destroyed board gets no events.
        vp_GlobalEvent<List<pvp.RobBaseInfo>>.Register(EventName.BASE_ROBBED_NOTICE, AddData);
    }

    void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();

        vp_GlobalEvent<List<pvp.RobBaseInfo>>.Unregister(EventName.BASE_ROBBED_NOTICE, AddData);
    }
    /// <summary>
    /// Each event replaces the shown rows, since the grid is cleared before rows are built.
    /// </summary>
    private void AddData(List<pvp.RobBaseInfo> _robberList)
    {
        ClearLog();
        for (int i = 0; i < _robberList.Count; i++)
        {
            // A row is built only for entries with battle_state 0 and battle_result 1; other
            // entries create nothing.
            if (_robberList[i].battle_state == 0 && _robberList[i].battle_result == 1)
            {
                GameObject goItem = Instantiate(Notice_Item) as GameObject;
                goItem.transform.SetParent(m_grid.transform);
                goItem.transform.localPosition = Vector3.zero;
                goItem.transform.localEulerAngles = Vector3.zero;
                goItem.transform.localScale = Vector3.one;
                goItem.GetComponent<BaseRobbedNoticeItem>().RefreshData(_robberList[i]);
            }

            // With 7 entries the loop stops after index 4, so at most five entries are examined.
            if (i >= m_maxShowNum - 1)//默认只显示5条
                break;
        }
    }

    private void ClearLog()
    {
        if (m_grid.transform.childCount > 0)
        {
            for (int i = 0; i < m_grid.transform.childCount; i++)
            {
                Destroy(m_grid.transform.GetChild(i).gameObject);
            }
        }
    }
}

/// <summary>
/// One row of the robbed notice, showing who robbed the player and what was lost.
/// </summary>
public class BaseRobbedNoticeItem : MonoBehaviour
{
    private Text m_name;
    private Text m_goldLost;
    private Text m_diamondLost;
    private Text m_honorLost;

    void Awake()
    {
        m_name = transform.Find("Name").GetComponent<Text>();
        m_goldLost = transform.Find("GoldLost").GetComponent<Text>();
        m_diamondLost = transform.Find("DiamondLost").GetComponent<Text>();
        m_honorLost = transform.Find("HonorLost").GetComponent<Text>();
    }

    public void RefreshData(pvp.RobBaseInfo _info)
    {
        m_name.text = _info.name;
        // Amounts are prefixed with a minus sign, so gold 120 is shown as "-120".
        m_goldLost.text = "-" + _info.gold;
        m_diamondLost.text = "-" + _info.diamond;
        m_honorLost.text = "-" + _info.honor;
    }
}
