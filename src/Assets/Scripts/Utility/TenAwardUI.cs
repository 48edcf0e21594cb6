/*
 * Multi-slot award board. ShowAward fills the slot items and grants every shown reward at once
 * through AddObjectManager. The get button then only pushes a weapon tip, sends change events and
 * hides the board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TenAwardUI : MonoBehaviour
{
    private Button getButton;

    private Text titleText;

    private Transform trans;

    private TenAwardItem[] TenAwardArray;

    private List<LotteryData> curDataList = new List<LotteryData>();

    private GameDefine.ObjectInfo[] curRewards;

    private int curReason;

    public TenAwardUI()
    {
    }

    private void Awake()
    {
        this.trans = base.transform;
        this.getButton = this.trans.Find("Board/Background/info/GetButton").GetComponent<Button>();
        this.titleText = this.trans.Find("Board/Background/info/TitleText").GetComponent<Text>();
        this.TenAwardArray = this.trans.Find("Board/Background/info/Grid").GetComponentsInChildren<TenAwardItem>(true);
        this.getButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.GetReward));
    }

    private void GetReward()
    {
        // The tip appears only for weapon IDs that BuyManager finds among curRewards; an empty
        // result skips it.
        int[] weaponIds = BuyManager.GetInstance().GoodIsHaveWeapon(this.curRewards);
        if (weaponIds.Length > 0)
        {
            PushManager.PushWeaponTip(weaponIds, EN_WEAPONTIPTYPE.e_GetSuccess);
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        vp_GlobalEvent.Send(EventName.AWARD_SUCCESS);
        base.gameObject.SetActive(false);
    }

    public void ShowAward(List<LotteryData> dataList, string rewardName, int reason)
    {
        this.titleText.text = rewardName;
        this.curDataList = dataList;
        this.curReason = reason;
        this.curRewards = new GameDefine.ObjectInfo[this.curDataList.Count];
        for (int i = 0; i < this.curDataList.Count; i += 1)
        {
            // Each lottery entry uses only the first reward of its config, so that config needs at
            // least one reward, and entries must not outnumber the slots.
            GameDefine.ObjectInfo[] reward = RewardManager.GetReward(this.curDataList[i].RewardID);
            this.curRewards[i] = reward[0];
            // Final rewards that are not weapons pass "z_diamond2" as an extra Refresh argument,
            // while weapons and normal entries use the one-argument form.
            if (!this.curDataList[i].FinalReward)
            {
                this.TenAwardArray[i].Refresh(reward[0]);
            }
            else if (reward[0].objectType != GameDefine.EN_ObjectType.ObjectWeapen)
            {
                this.TenAwardArray[i].Refresh(reward[0], "z_diamond2");
            }
            else
            {
                this.TenAwardArray[i].Refresh(reward[0]);
            }
        }
        // Granting happens here at display time, not when the get button is pressed.
        for (int j = 0; j < this.curRewards.Length; j += 1)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(this.curRewards[j], this.curReason);
        }
    }

    public void ShowAward(List<GameDefine.ObjectInfo> dataList, string rewardName, int reason)
    {
        this.titleText.text = rewardName;
        this.curRewards = dataList.ToArray();
        this.curReason = reason;
        for (int i = 0; i < this.TenAwardArray.Length; i += 1)
        {
            // Slots past the end of the list are hidden. List entries beyond the slot count are
            // neither shown nor granted.
            if (i < dataList.Count)
            {
                this.TenAwardArray[i].Refresh(dataList[i]);
                AddObjectManager.Instance.AddObjectByObjectInfo(dataList[i], reason);
            }
            else
            {
                this.TenAwardArray[i].gameObject.SetActive(false);
            }
        }
    }
}
