/*
 * Collection-item counter panel for battle. Awake reads the owned count of the collect-drop item
 * and finds its child widgets by name. OnEnable fills the icon, name and count and subscribes to
 * the collect-drop event; OnDisable unsubscribes. Each event adds to the count and plays a scale
 * animation, and the new number is shown only once the animation finishes.
 */
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using pvp;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleCollect : MonoBehaviour {
    private Image iconImage;
    private Text nameText;
    private Text numText;
    private Text objectiveText;
    private int num = 0; //界面刷新拥有道具的个数

    private void Awake()
    {   
        // The count is read once here, so later changes reach it only through OnShow.
        num = ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectDropID());

        iconImage = transform.Find("IconImage").GetComponent<Image>();
        nameText = transform.Find("Name").GetComponent<Text>();
        numText = transform.Find("CandyNumText").GetComponent<Text>();
        objectiveText = transform.Find("ObjectiveText").GetComponent<Text>();
        objectiveText.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        iconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(SaveManager.Instance.GetCollectDropID());
        iconImage.SetNativeSize();
        nameText.text = active_collect_local.Instance().getById((SaveManager.Instance.GetCollectDropID()).ToString(), "scene_name");
        numText.text = "X" + num.ToString();

        //监听拿到道具的事件
        vp_GlobalEvent<ObscuredInt>.Register(EventName.COLLECTDROPITEM, OnShow);
    }

    private void OnDisable()
    {
        // Pairs with the registration in OnEnable so a disabled panel gets no events.
        vp_GlobalEvent<ObscuredInt>.Unregister(EventName.COLLECTDROPITEM, OnShow);
    }

    private void OnShow(ObscuredInt addNum)
    {
        iconImage.rectTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f);
        numText.rectTransform.DOScale(new Vector3(2f, 2f, 2f), 0.3f);
        // The number is added now, but the text keeps the old value until OnScaleOver runs 0.3
        // seconds later.
        num += addNum;
        TimerUtil.In(0.3f, OnScaleOver);
    }

    /// <summary>
    /// 回传机票位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetItemposition()
    {
        // Returns Vector3.zero when the icon was never found.
        if (iconImage != null)
        {
            return iconImage.transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 道具获得后数字动画结束
    /// </summary>
    private void OnScaleOver()
    {
        numText.text = "X" + num.ToString();
        // Shrinks the icon back to 0.4 after OnShow enlarged it to full size.
        iconImage.rectTransform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.3f);
        numText.rectTransform.DOScale(Vector3.one, 0.5f);
    }

    /// <summary>
    /// 更新界面描述文字
    /// </summary>
    /// <param name="_ownedNum"></param>
    private void UpdateObjectiveText(int _ownedNum)
    {
        CollectActiveInfo cai = new CollectActiveInfo();
        cai = CollectionManager.Instance.CollectActivityInfo;

        //将已领取的奖励项 移除
        for (int i = 0; i < cai.reward_info.Count; i++)
        {
            // A reward level stored as 1 in PlayerPrefs is treated as already claimed.
            if (PlayerPrefs.GetInt("CollectReward" + cai.reward_info[i].reward_level) == 1)
            {
                cai.reward_info.RemoveAt(i);
                // Steps back so the entry that shifted into index i is also checked.
                i--;
            }
        }

        //文字刷新
        if (cai.reward_info.Count == 0) //已兑换所有奖励
        {
            objectiveText.text = "已兑换本次活动所有奖励";
        }
        else
        {
            // Only the first remaining entry's cost is compared with the owned amount.
            if (_ownedNum >= cai.reward_info[0].consume_collect_num) //剩余可兑换的列表中第一个奖励所需数量小于当前具有数量
            {
                objectiveText.text = "可兑换所有奖励";
            }
            else  // 提示剩余列表中第一个奖励距离兑换剩余多少道具
            {
                // Scans from the last entry to the first and stops at the first one found still
                // out of reach; with costs 10, 20, 30 and 15 owned, it stops at 30 and reports 15
                // tickets left.
                for (int i = cai.reward_info.Count - 1; i >= 0; i--)
                {
                    if (_ownedNum < cai.reward_info[i].consume_collect_num)  // 用户所持道具数量小于等级所需道具，提示至某某奖励还差XX道具
                    {
                        objectiveText.text = "距兑换 " + cai.reward_info[i].reward_descripe2 + " 只剩" + (cai.reward_info[i].consume_collect_num - _ownedNum).ToString() + "张机票";
                        break;
                    }
                }
            }
        }
    }
}
