/*
 * Drives one row of the collection-reward exchange list. GetData fills the labels from a server
 * reward entry and picks one of three states: locked, already exchanged, or exchangeable. It also
 * stores the reward level, the goods list and the leftover item count. Pressing the button calls
 * Exchange, which sends an exchange request. OnExchange handles the reply: it grants the goods,
 * writes back the leftover count, records the exchange in PlayerPrefs and requests fresh activity
 * state. OnGetCollectionConfig stores that state in CollectionManager and broadcasts it. GetData
 * must run before the button is pressed, because Exchange and OnExchange read the fields it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CollectionItem : MonoBehaviour
{
    /// <summary>
    /// The UI references are resolved in Awake from fixed child names, so a renamed or missing
    /// child makes Awake throw when GetComponent is called on the null result.
    /// </summary>
    UnityEngine.UI.Text m_infoText;
    UnityEngine.UI.Text m_restNumText;
    UnityEngine.UI.Text m_numText;
    UnityEngine.UI.Text m_noticeText;
    UnityEngine.UI.Image m_itemImage;
    UnityEngine.UI.Button m_exchangeButton;
    GameObject m_exchanged;
    GameObject m_lock;

    List<pvp.GoodsInfo> m_goodsList;
    /// <summary>
    /// The level is sent in the request and also forms the PlayerPrefs key "CollectReward"+level,
    /// which CollectionManager resets for levels 1 to 5 when a new activity starts.
    /// </summary>
    ObscuredInt m_rewardLevel;
    /// <summary>
    /// Holds the count the player will keep after paying consume_collect_num. It is computed in
    /// GetData only in the exchangeable case and written back in OnExchange on success.
    /// </summary>
    ObscuredInt m_restItemNum = 0;

    void Awake()
    {
        m_infoText = transform.Find("InfoText").GetComponent<Text>();
        m_restNumText = transform.Find("RestNumText").GetComponent<Text>();
        m_numText = transform.Find("NumText").GetComponent<Text>();
        m_noticeText = transform.Find("Notice").GetComponent<Text>();
        m_itemImage = transform.Find("ItemImage").GetComponent<Image>();
        m_exchangeButton = transform.Find("ExchangeButton").GetComponent<Button>();
        m_exchanged = transform.Find("Exchanged").gameObject;
        m_lock = transform.Find("Lock").gameObject;

        m_goodsList = new List<pvp.GoodsInfo>();
    }

    void OnEnable()
    {
        // The click handler is attached on every enable and cleared on disable, so repeated
        // enable/disable cycles do not stack duplicate Exchange calls.
        m_exchangeButton.onClick.AddListener(Exchange);
    }

    void OnDisable()
    {
        m_exchangeButton.onClick.RemoveAllListeners();
    }

    public void GetData(pvp.CollectRewardInfo _data)
    {
        m_rewardLevel = _data.reward_level;
        m_restNumText.text = "奖品剩余数量：" + _data.surplus_award_people;
        m_infoText.text = _data.reward_descripe;
        // A '&' in the second description becomes a line break, so "A&B" shows as two lines.
        m_numText.text = _data.reward_descripe2.Replace('&', '\n');
        m_noticeText.text = _data.unlocal_descripe;
        m_itemImage.sprite = IconManager.Instance.GetSpriteByImgName(_data.pic_id);
        m_itemImage.SetNativeSize();
        // Lock takes precedence over everything else. A row counts as exchanged if the saved flag
        // is 1 or the exchanged marker is already active from an earlier success.
        if (_data.is_unlocked == false)
            m_lock.SetActive(true);
        else if (PlayerPrefs.GetInt("CollectReward" + m_rewardLevel) == 1 || m_exchanged.activeInHierarchy)
            m_exchanged.SetActive(true);
        else
        {
            m_exchangeButton.gameObject.SetActive(true);
            // Both the stock and the item count must allow it. For example, 12 items with a cost
            // of 10 and 3 prizes left makes the button interactable and stores 2. With 8 items, or
            // 0 prizes left, the button shows but cannot be pressed.
            if (_data.surplus_award_people > 0 && ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectDropID()) >= _data.consume_collect_num)
            {
                m_exchangeButton.interactable = true;
                m_restItemNum = ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectDropID()) - _data.consume_collect_num;
            }
            else
                m_exchangeButton.interactable = false;
        }

        // The goods are copied so that OnExchange knows what to grant once the reply arrives.
        m_goodsList.Clear();
        for (int i = 0; i < _data.rewards.Count; i++)
        {
            m_goodsList.Add(_data.rewards[i]);
        }
    }

    void Exchange()
    {
        DataReportManager.instance.RecordButton(m_infoText.text + "点击兑换");

        uint cmd = 100048u;
        pvp.CollectExchangeReq protoData = new pvp.CollectExchangeReq();
        protoData.machine_code = FunctionSwitch.UID;
        // The current item count and diamond count travel with the request, so the server sees the
        // client's view of both.
        protoData.cur_collect_num = ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectDropID());
        protoData.reward_level = (int)m_rewardLevel;
        protoData.diamond_num = (int)PlayerDataManager.GetInstance().Diamonds;
        protoData.active_id = SaveManager.Instance.GetCollectActID();

        HttpUtility.Instance.HttpRequest(
                                        3,
                                        false,
                                        true,
                                        cmd,
                                        protoData,
                                        OnExchange
                                         );
    }

    /// <summary>
    /// The status codes map to the dialogs shown: 0 is success, 9 means the prizes are used up, 10
    /// means the data is rejected. Any other status, or a reply that cannot be decoded, shows a
    /// network-error dialog.
    /// </summary>
    void OnExchange(uint _cmd, byte[] _content)
    {
        pvp.CollectExchangeRes protoData = Network.PackCodec.Deserialize<pvp.CollectExchangeRes>(_content);
        if (protoData != null)
        {
            if (protoData.status == 0)
            {
                bool isShowPop = false;
                for (int i = 0; i < m_goodsList.Count; i++)
                {
                    // Type 9 goods are not added to the inventory. They open the phone board popup
                    // and send PHONE_UPLOAD_COLLECTION with the reward level. Every other type is
                    // granted through AddObjectManager with source 66.
                    if (m_goodsList[i].type == 9)
                    {
                        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard, true);
                        vp_GlobalEvent<int>.Send(EventName.PHONE_UPLOAD_COLLECTION, (int)m_rewardLevel);
                        isShowPop = false;
                    }
                    else
                    {
                        GameDefine.ObjectInfo objinfo = new GameDefine.ObjectInfo();
                        objinfo.objectId = m_goodsList[i].id;
                        objinfo.objectType = (GameDefine.EN_ObjectType)m_goodsList[i].type;
                        objinfo.objectNum = m_goodsList[i].num;

                        AddObjectManager.Instance.AddObjectByObjectInfo(objinfo, 66);
                        isShowPop = true;
                    }
                }
                // isShowPop is overwritten for each entry, so whether the success dialog appears
                // depends on the type of the last goods entry.
                if (isShowPop)
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "兑换成功！");

                // The count is set to the value computed in GetData instead of being reduced now.
                ItemManager.instance.SetItemNum(SaveManager.Instance.GetCollectDropID(), m_restItemNum);

                // Persisting the flag makes later GetData calls show the exchanged state, even
                // after a restart.
                PlayerPrefs.SetInt("CollectReward" + m_rewardLevel, 1);
                m_exchangeButton.gameObject.SetActive(false);
                m_exchanged.SetActive(true);

                //更新活动状态
                NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 2, true);
            }
            else if (protoData.status == 9)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "兑换失败\n\n本期奖励已兑完");

                // The activity state is refreshed after a failure too, so the list can redraw with
                // the server's counts.
                NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 2, true);
            }
            else if (protoData.status == 10)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "数据异常，无法参与活动");

                NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 2, true);
            }
            else
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常");
        }
        else
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常");
    }

    /// <summary>
    /// This stores the returned collect_info in the CollectionManager singleton and sends
    /// REFRESH_COLLECTION_ACT. A null reply or a nonzero status leaves the state unchanged.
    /// </summary>
    void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        pvp.GetActiveInfoRes protoData = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (protoData != null && protoData.status == 0)
        {
            CollectionManager.Instance.CollectActivityInfo = protoData.collect_info;

            vp_GlobalEvent<pvp.CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, protoData.collect_info);
        }
    }
}
