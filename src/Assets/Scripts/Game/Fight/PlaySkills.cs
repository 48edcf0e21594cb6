/*
 * Drives the bomb-skill button for item 901. The shown count is kept in step through global
 * events. On "SkillAct" the count drops by one, one item is consumed through AddObjectManager, and
 * FireDelay drops six bombs in a grid in front of the player. Start loads the item's table data
 * and the player data; FireDelay needs that player data, so Start must run before a release.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PlaySkills : MonoBehaviour
{
    private GameObject[] m_AvatarBomb;
    /// <summary>
    /// Item consumed on release; other methods use the literal 901.
    /// </summary>
    private int m_ItemnID = 901;
    private Button m_SkillButton;
    private int m_curNum;
    private Text m_TextNum;
    private PlayerData m_playerdata;
    /// <summary>
    /// Filled from the item table in Start; only m_Num is read here, added to the count after a
    /// purchase.
    /// </summary>
    private BuyItemTips.ItemData m_buyItem;

    private void Awake()
    {
        vp_GlobalEvent.Register(EventName.PLAYSKILLUPDATE, updateUIData);
        vp_GlobalEvent.Register(EventName.SHOW_BIG_SKILL,showButton);
        vp_GlobalEvent.Register(EventName.BUYITEMS, BuyItemsSucess);
        vp_GlobalEvent.Register(EventName.UPDATESKILL, UpdateUI);
        vp_GlobalEvent.Register("SkillAct", this.SkillRelease);
        m_SkillButton = transform.GetComponent<Button>();
        m_AvatarBomb = new GameObject[6];
        m_TextNum = transform.FindChild("BombNumText").GetComponent<Text>();
    }

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYSKILLUPDATE, updateUIData);
        vp_GlobalEvent.Unregister(EventName.SHOW_BIG_SKILL, showButton);
        vp_GlobalEvent.Unregister(EventName.BUYITEMS, BuyItemsSucess);
        vp_GlobalEvent.Unregister("SkillAct", this.SkillRelease);
        vp_GlobalEvent.Unregister(EventName.UPDATESKILL, UpdateUI);
    }

    public void updateUIData()
    {
        int item_id = 901;
        //初始化数据。
        m_curNum = ItemManager.instance.getItemNumById(item_id);
        UpdateUI();
    }

    private void Start()
    {
        int item_id = 901;
        //初始化数据。
        m_curNum = ItemManager.instance.getItemNumById(item_id);
        m_buyItem.m_Des = item_use.Instance().getById(item_id.ToString(), "item_describe");
        m_buyItem.m_Num = item_use.Instance().getIntById(item_id.ToString(), "item_nub");
        m_buyItem.m_Name = item_use.Instance().getById(item_id.ToString(), "item_name");
        m_buyItem.m_Price = item_use.Instance().getIntById(item_id.ToString(), "item_price");
        m_buyItem.m_Type = item_use.Instance().getIntById(item_id.ToString(), "item_type");
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        if (ButtonUnblock.Instance().GetIsShow("BigSkill"))
        {
            SetButtonVisiable(true);
        }
        else
        {
            SetButtonVisiable(false);
        }       
        UpdateUI();
    }




    private void UpdateUI()
    {     
        m_TextNum.text = m_curNum.ToString();
    }

    /// <summary>
    /// Rereads the stock first. With stock, it broadcasts RELEASSKILL and schedules SkillRecover
    /// 0.5 s later. At zero, it marks the shortfall and opens the buy popup.
    /// </summary>
    private void PlaySkillClick()
    {
        int item_id = 901;
        m_curNum = ItemManager.instance.getItemNumById(item_id);
        if (m_curNum > 0)
        {
            vp_GlobalEvent.Send(EventName.RELEASSKILL);
            TimerUtil.In(0.5f, SkillRecover);
        }
        else
        {
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
            PresentModel.m_isDeficiency = true;
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuyAvatarBombBoard, true);
        }        
    }

    void SkillRecover()
    {
    }

    /// <summary>
    /// Lowers the local count at once instead of rereading ItemManager; the count is not clamped at
    /// zero.
    /// </summary>
    void SkillRelease()
    {
        m_curNum--;
        GameDefine.ObjectInfo tmp_ObjectInfo;
        tmp_ObjectInfo = new GameDefine.ObjectInfo();
        tmp_ObjectInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
        tmp_ObjectInfo.objectNum = -1;
        tmp_ObjectInfo.objectId = m_ItemnID;
        AddObjectManager.Instance.AddObjectByObjectInfo(tmp_ObjectInfo, 16);
        StartCoroutine("FireDelay");
        UpdateUI();
    }

    /// <summary>
    /// Adds the pack size from the table rather than rereading the inventory.
    /// </summary>
    void BuyItemsSucess()
    {
        //增加数量。
        m_curNum += m_buyItem.m_Num;
        UpdateUI();
    }

    private IEnumerator FireDelay()
    {
        ItemUseData m_itemData = new ItemUseData();
        m_itemData.Item_type =9;
        int battery_id = 901;
        m_itemData.Item_range = (float)item_use.Instance().getIntById(battery_id.ToString(), "item_range");
        m_itemData.Item_damage_lower = (float)item_use.Instance().getIntById(battery_id.ToString(), "item_damage_lower");
        m_itemData.Item_damage_upper = (float)item_use.Instance().getIntById(battery_id.ToString(), "item_damage_upper");
        // Adds the hero's item power on top of the default AddFactor.
        m_itemData.AddFactor = m_itemData.AddFactor + m_playerdata.HeroData1.hero_total_item_power;

        //位置。
        Vector3 m_basepos = m_playerdata.transform.position +
            m_playerdata.transform.forward* 6.0f;
        // The grid origin is 6 units forward and 4 left of the player.
        m_basepos -= m_playerdata.transform.right * 4.0f;
        Vector3 m_target = Vector3.zero;
        for (int i = 0; i < 6; ++i)
        {
            m_AvatarBomb[i] = ResoucesLoading.Instance.Instantiate(ResoucesLoading.AVATAR_BOMB);
            // i / 2 picks column 0–2 stepping 4 right, and i % 2 picks row 0 or 4 back. Example i
            // = 3: column 1, row 1, which lands 2 forward and 0 right of the player.
            m_target = m_basepos + m_playerdata.transform.right * (i / 2) * 4.0f;
            m_target -= m_playerdata.transform.forward * (i % 2) * 4.0f;
            // Spawns 10 units above its landing point, which is passed to the bomb in
            // CREATE_AVATARBOMB.
            m_AvatarBomb[i].transform.position = m_target + Vector3.up * 10.0f;
            vp_TargetEvent<DamageInfo.DamageType, ItemUseData, Vector3>.Send(m_AvatarBomb[i],
                EventName.CREATE_AVATARBOMB, DamageInfo.DamageType.PlayerExplosion,
                m_itemData, m_target, vp_TargetEventOptions.DontRequireReceiver);
            // Waits 0.267 s between bombs, so the sixth spawns about 1.335 s after the first.
            yield return new WaitForSeconds(0.5f - 0.233f);
        }
    }

    public void SetButtonEnable(bool _value)
    {
        m_SkillButton.interactable = _value;
    }

    public void SetButtonVisiable(bool _value)
    {
        m_SkillButton.gameObject.SetActive(_value);
    }

    public void showButton()
    {
        SetButtonVisiable(true);
    }
}
