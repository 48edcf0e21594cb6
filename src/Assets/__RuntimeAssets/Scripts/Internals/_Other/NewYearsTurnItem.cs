/*
 * Shows one reward row of a turn-count activity: the reward (a weapon image and name, or an item
 * icon with a count), a description, and whether the reward can be claimed. Whether it can be
 * claimed comes from comparing a saved progress value with a threshold derived from the row's ID.
 * The caller must call zAwake with the reward data and ID; after that, every OnEnable refreshes
 * the row. Clicking the claim button shows a reward popup, saves a claimed flag for this ID
 * through SaveManager, and switches the row to its completed look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 元旦活动 转圈子页 脚本
/// </summary>
public class NewYearsTurnItem : MonoBehaviour
{

    Transform _transform;
    Button m_getAwardButtonB;//领取奖励
    Image m_completeTextI;//已完成
    Image m_uncompleteTextI;//未完成
    Image m_iconImg;//奖品icon
    Image m_weaponImg;//武器icon
    GameObject m_weapon;//武器父级
    GameObject m_award;//奖品父级
    Text m_nameT;//奖品数量
    Text m_describeT;//描述文本
    Text m_weaponText;//武器名
    /// <summary>
    /// Threshold for claiming; mReset always sets it back to 23 before scaling it by ID.
    /// </summary>
    int m_outTotal=23;
    int m_Id;//当前ID

    /// <summary>
    /// Stays false until zAwake finishes, so an OnEnable that fires before the children are found
    /// and the reward data is set does not run mReset.
    /// </summary>
    bool m_switch = false;
    /// <summary>
    /// This object and the list below are reused on every click; the list is cleared first, so it
    /// holds exactly one entry.
    /// </summary>
    GameDefine.ObjectInfo m_objcetInfo = new GameDefine.ObjectInfo();
    List<GameDefine.ObjectInfo> m_AwardList = new List<GameDefine.ObjectInfo>();
    NewYearsMag.NewYearsTrunReward m_NewYearsTurnReward;


    /// <summary>
    /// The order matters: init finds the children that RegisterAllMessages, executeInit and mReset
    /// all use.
    /// </summary>
    public void zAwake(NewYearsMag.NewYearsTrunReward _NewYearsTurnReward,int i)
    {
        m_NewYearsTurnReward = _NewYearsTurnReward;
        m_Id = i;
        init();
        RegisterAllMessages();
        executeInit();
        mReset();
        m_switch = true;
    }
    void OnEnable()
    {     
        if (m_switch)
        {      
            mReset();
        }            
    }
    private void OnDisable()
    {
    }
    void OnDestroy()
    {
        // Removes every listener on the button, not only the one added here.
        UnregisterAllMessages();
    }

    //变量数值初始化
    void init()
    {
        _transform = transform;
        // Each path must match the prefab hierarchy; if a child is missing, Find returns null and
        // the GetComponent call throws.
        m_getAwardButtonB = _transform.Find("GetAwardButton").GetComponent(typeof(Button)) as Button;
        m_completeTextI = _transform.Find("CompleteText").GetComponent(typeof(Image)) as Image;
        m_uncompleteTextI = _transform.Find("UncompleteText").GetComponent(typeof(Image)) as Image;
        m_weaponImg = _transform.Find("weapon/Image").GetComponent(typeof(Image)) as Image;
        m_describeT = _transform.Find("Describe").GetComponent(typeof(Text)) as Text;
        m_nameT = _transform.Find("awardItem/NumText").GetComponent(typeof(Text)) as Text;
        m_weaponText = _transform.Find("weaponName").GetComponent(typeof(Text)) as Text;
        m_iconImg = _transform.Find("awardItem/IconImage").GetComponent(typeof(Image)) as Image;
        m_weapon= _transform.Find("weapon").gameObject; 
        m_award = _transform.Find("awardItem").gameObject;
    }

    //注册事件
    void RegisterAllMessages()
    {
        m_getAwardButtonB.onClick.AddListener(ResponseGetAwardButton);     
    }

    //反注册事件
    void UnregisterAllMessages()
    {
        m_getAwardButtonB.onClick.RemoveAllListeners();
    }

    //内容初始化
    void executeInit()
    {
        // Weapon parts start hidden; mReset shows them only for weapon rewards.
        m_weapon.SetActive(false);
        m_weaponText.gameObject.SetActive(false);
    }

    void mReset()
    {
        //首先要根据ID计算出领取的条件
        m_outTotal = 23;
        // For example, ID 2 gives 23 × 10 = 230, and any ID other than 1, 2 or 3 keeps 23.
        switch (m_Id)
        {
            case 1:
                m_outTotal = m_outTotal * 5;
                break;
            case 2:
                m_outTotal = m_outTotal * 10;
                break;
            case 3:
                m_outTotal = m_outTotal * 20;
                break;

        }
        //判定是否领取过
        if (!SaveManager.Instance.GetTrunsReward(m_Id))
        {
            // When progress reaches the threshold, only the button's visibility is set here.
            if (SaveManager.Instance.GetOutDicePos() >= m_outTotal)
            {
                //未领取的情况下
                m_getAwardButtonB.gameObject.SetActive(true);
            }
            else
            {
                m_uncompleteTextI.gameObject.SetActive(true);
                m_getAwardButtonB.gameObject.SetActive(false);
                m_completeTextI.gameObject.SetActive(false);
            }
        }
        //若已领取
        else
        {           
                m_getAwardButtonB.gameObject.SetActive(false);
                m_uncompleteTextI.gameObject.SetActive(false);
                m_completeTextI.gameObject.SetActive(true);
        }       
        // The turn number shown comes from the reward's turns field, not from m_outTotal.
        m_describeT.text = $"{"完成第"}{m_NewYearsTurnReward.turns}{"圈"}";
        // Only weapon, diamond and gold rewards are handled; for any other type the icons and
        // texts stay as they were.
        switch (m_NewYearsTurnReward.objct_info.objectType)
        {
            case GameDefine.EN_ObjectType.ObjectWeapen:
                m_award.SetActive(false);
                m_weapon.SetActive(true);
                m_weaponText.gameObject.SetActive(true);
                m_weaponImg.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_NewYearsTurnReward.objct_info.objectId);
                m_weaponImg.SetNativeSize();              
                m_weaponText.text = $"{m_NewYearsTurnReward.good_name}{"x"}{m_NewYearsTurnReward.objct_info.objectNum}";
                break;
            case GameDefine.EN_ObjectType.ObjectDiamond:
                m_iconImg.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
                m_iconImg.SetNativeSize();
                m_iconImg.transform.localScale = Vector3.one * 0.9f;
                m_nameT.text = $"{m_NewYearsTurnReward.good_name}{"x"}{m_NewYearsTurnReward.objct_info.objectNum}";
                break;
            case GameDefine.EN_ObjectType.ObjectGold:
                m_iconImg.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
                m_iconImg.SetNativeSize();
                m_iconImg.transform.localScale = Vector3.one * 0.9f;
                m_nameT.text = $"{m_NewYearsTurnReward.good_name}{"x"}{m_NewYearsTurnReward.objct_info.objectNum}";              
                break;

        }
    }
    void ResponseGetAwardButton()
    {
        // Copies the fields into the shared m_objcetInfo instead of passing objct_info itself.
        m_objcetInfo.objectId = m_NewYearsTurnReward.objct_info.objectId;
        m_objcetInfo.objectNum = m_NewYearsTurnReward.objct_info.objectNum;
        m_objcetInfo.objectType = m_NewYearsTurnReward.objct_info.objectType;
        m_AwardList.Clear();
        m_AwardList.Add(m_objcetInfo);
        // The popup is parented under NewYearsMag.Internals.m_TurnsAwardParent.
        RewardManager.ShowTenReward(m_AwardList, "恭喜您成功获得奖励！", 86, NewYearsMag.Internals.m_TurnsAwardParent);
        // Saved by ID, so later mReset calls take the claimed branch and show the row as
        // completed.
        SaveManager.Instance.SaveTrunsReward(true, m_Id);
        m_getAwardButtonB.gameObject.SetActive(false);
        m_completeTextI.gameObject.SetActive(true);
        m_uncompleteTextI.gameObject.SetActive(false);
    }

   
}
