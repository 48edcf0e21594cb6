/*
 * Builds a grid of weapon debris entries from the manager's shared list each time the panel is
 * enabled, keeps one entry selected, and offers selling, closing and a plunder attack. Enabling
 * adds button listeners and registers global and targeted events, while disabling removes them and
 * destroys the generated entries, so the two handlers must stay paired. A player data change
 * starts a network fetch: success refreshes the existing entries in place, and failure destroys
 * the whole parent canvas. Plunder sends an enter-level request for the selected debris.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using pvp;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class WeaponCompositionBoard : MonoBehaviour
{
    private GridLayoutGroup m_grid;
    private Button m_sellButton;
    private Button m_plunderButton;
    private Button m_closeButton;
    private Text m_plunderNumText;

    public GameObject Item;

    private List<WeaponCompositionItem> itemList;
    private WeaponCompositionItem selectItem;
    private UISell sellItem;

    private GameObject debris;
  
	void Awake ()
	{
        m_grid = transform.Find("ContentBG/ScrollRect/Grid").GetComponent<GridLayoutGroup>();
        m_sellButton = transform.Find("SellButton").GetComponent<Button>();
        m_closeButton = transform.Find("CloseButton").GetComponent<Button>();
        sellItem= transform.Find("UISell").GetComponent<UISell>();
        // The parent object is the unit this board lives in: Close destroys it, OnBackMain hides
        // it, and it is published as the shared debris canvas.
        debris = transform.parent.gameObject;
        MainFunc.m_debrisCanvas = debris;
        m_plunderButton = transform.Find("PlunderButton").GetComponent<Button>();
        m_plunderNumText = transform.Find("PlunderNumText").GetComponent<Text>();
        // In the base UI mode the plunder button and its counter are hidden, and only selling and
        // closing remain.
        if (PvpManager.m_uiType== PvpManager.Pvp_UiType._base_UI)
        {
            m_plunderButton.gameObject.SetActive(false);
            m_plunderNumText.gameObject.SetActive(false);
        }
	}

    private void AddData()
    {
        List<Debris> debrisList = WeaponCompositionManager.Instance.debrisList;
        itemList = new List<WeaponCompositionItem>();
        for (int i = 0; i < debrisList.Count; i++)
        {
            GameObject tempItem = Instantiate(Item) as GameObject;
            tempItem.transform.SetParent(m_grid.transform);
            tempItem.transform.localPosition = Vector3.zero;
            tempItem.transform.localEulerAngles = Vector3.zero;
            tempItem.transform.localScale = Vector3.one;

            WeaponCompositionItem wcItem = tempItem.GetComponent<WeaponCompositionItem>();
            // The lambda captures this iteration's wcItem, so each button selects its own entry
            // after deselecting the previous one.
            wcItem.GetComponent<Button>().onClick.AddListener( () => 
                {
                    if(selectItem!=null)
                    {
                        selectItem.CacelSelect();
                    }
                    selectItem = wcItem;
                    selectItem.SelectItem();
                    // Plunder is allowed only while attacks remain out of 5 and the selected
                    // debris count is at least 1. For example, PlunderNumber 3 and num 2 gives 2 >
                    // 0, so the button is enabled.
                    m_plunderButton.interactable = (5 - BaseManager.Instance.PlunderNumber) > 0 && !(selectItem.curData.num < 1);
                });
            wcItem.RefreshData(debrisList[i]);
            itemList.Add(wcItem);
        }
    }

    /// <summary>
    /// The entry objects are destroyed, but itemList itself is only replaced by the new list that
    /// AddData builds on the next enable.
    /// </summary>
    private void RemoveData()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            Destroy(itemList[i].gameObject);
        }
    }

	void OnEnable ()
	{
        // Hides whichever menu was current and makes this canvas the current one, so only one menu
        // is shown at a time.
        if (MainFunc.m_currentMenu != debris)
        {
            MainFunc.m_currentMenu.SetActive(false);
            MainFunc.m_currentMenu = debris;
        }
        vp_TargetEvent.Register(debris.transform, EventName.MAINMENUBACK, OnBackMain);
        AddData();
        // The first entry is selected by default, which keeps selectItem set whenever there are
        // entries to sell or plunder.
        if (itemList.Count > 0)
        {
            selectItem = itemList[0];
            selectItem.SelectItem();
            m_plunderButton.interactable = (5 - BaseManager.Instance.PlunderNumber) > 0 && !(selectItem.curData.num < 1);
        }
        else
        {
            selectItem = null;
            m_plunderButton.interactable = true;
            m_plunderButton.interactable = false;
        }
        // The remaining attack count is the same value as in the interactable check, 5 minus
        // PlunderNumber.
        m_plunderNumText.text = "剩余进攻次数: " + (5 - BaseManager.Instance.PlunderNumber).ToString();
        vp_GlobalEvent<ObscuredInt, int>.Register(EventName.WEAPONCOMPOSITION_SELL, Sell);
        m_closeButton.onClick.AddListener(Close);
        m_plunderButton.onClick.AddListener(Plunder);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, OnDataChange);
	}

    void OnDisable()
    {
        vp_TargetEvent.Unregister(debris.transform, EventName.MAINMENUBACK, OnBackMain);
        if (selectItem != null)
        {
            selectItem.CacelSelect();
        }
        RemoveData();
        m_sellButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        m_plunderButton.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, OnDataChange);
        vp_GlobalEvent<ObscuredInt, int>.Unregister(EventName.WEAPONCOMPOSITION_SELL, Sell);
    }

    private void OnDataChange()
    {
        WeaponComposition();
    }

    private void WeaponComposition()
    {
        PvpNetManager.Instance.NetGetGunGebris(OnWeaponComposition);
    }

    void OnWeaponComposition(GlobalData.NetStatus netStre)
    {
        if (netStre == GlobalData.NetStatus.Successful)
        {
            List<Debris> debrisList = WeaponCompositionManager.Instance.debrisList;
            // Entries are matched to list elements by index and are not rebuilt here, so the
            // refreshed list must hold at least as many elements as itemList.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].RefreshData(debrisList[i]);
            }
            // An open sell dialog is updated with the selected entry's new count, which requires
            // selectItem to be set.
            if (sellItem.gameObject.activeSelf)
            {
                sellItem.UpdateUI("出售碎片", (int)selectItem.curData.id, (int)selectItem.curData.num);
            }
        }
        else
        {

            Close();
        }
    }

    private void Close()
    {
        Destroy(debris);
    }

    private void Sell( ObscuredInt id, int num)
    {
        sellItem.gameObject.SetActive(true);
        sellItem.UpdateUI("出售碎片", (int)id, num);
    }

    private void Plunder()
    {
        uint cmd = 100018u;

        pvp.EnterLevelReq req = new pvp.EnterLevelReq();
        req.player = new pvp.UserInfo();
        req.player.uid = SaveManager.Instance.GetUID();
        req.clientinfo = PVP_PublicMethod.GetClientInfo();
        // The fort level sent is one past the stored play count under "maxPvp1".
        req.fort_level_num = SaveManager.Instance.GetPlayCounts("maxPvp1") + 1;
        req.battle_type = 2;
        // The battle type is also stored in BaseData so that later battle code can read it.
        BaseData.Instance.BattleType = req.battle_type;
        req.robinfo = new pvp.RobInfo();
        req.robinfo.id = (int)selectItem.curData.id;
        // The request robs one piece of the selected debris, so selectItem must be set before the
        // button is pressed.
        req.robinfo.num = 1;
        HttpUtility.Instance.HttpRequest(6, false, true, cmd, req, OnEnterLevel);

    }

    private void OnEnterLevel(uint _cmd, byte[] _content)
    {
        // The raw response is passed on unchanged to the shared level-entry handler.
        PVP_PublicMethod.EnterLevel(_cmd, _content);
    }

    private void OnBackMain()
    {

        // The canvas is hidden before the main-menu back navigation runs.
        if (debris.activeSelf)
        {
            debris.SetActive(false);
        }
        MainFunc.back();
    }
}
