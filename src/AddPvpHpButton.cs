/*
 * Drives a PVP health-item button. A click is allowed only outside cooldown and with items left,
 * and it sends SKILLADDHP. The later UIADDHP event consumes one item, records statistics and
 * starts a three-second cooldown. During cooldown, Update drains a fill image while an Invoke
 * timer clears the cooldown flag. The item count is held in an obscured int, reloaded from
 * ItemManager at Start and on PLAYERDATACHANGE, and shown in the Count label; UIHPEFEECT toggles a
 * highlight effect only while items remain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class AddPvpHpButton : MonoBehaviour, IPointerClickHandler
{
    bool isCoolingTime ;
    const float CoolingTime = 3f;
    ObscuredFloat updateTime ;
    Image coolingProgress;

    ObscuredInt itemNum;

    Transform m_HpEffect;
    Text m_CountText;

    public static int PVPHPID = 404;

	void Awake () {
        // These registrations are paired with the Unregister calls in OnDestroy, so the callbacks
        // stop once the button is destroyed.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, new vp_GlobalCallback(updateItemNum));
        vp_GlobalEvent.Register(EventName.UIADDHP, new vp_GlobalCallback(UIAddHp));
        vp_GlobalEvent<bool>.Register(EventName.UIHPEFEECT, new vp_GlobalCallback<bool>(ShowHPEffect));
        m_HpEffect = transform.FindChild("ef_yiliaobaotishi_item_3");
        m_HpEffect.gameObject.SetActive(false);

        coolingProgress = transform.Find("item3_progress").GetComponent<Image>();
        m_CountText = transform.FindChild("Count").GetComponent<Text>();
	}

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, new vp_GlobalCallback(updateItemNum));
        vp_GlobalEvent.Unregister(EventName.UIADDHP, new vp_GlobalCallback(UIAddHp));
        vp_GlobalEvent<bool>.Unregister(EventName.UIHPEFEECT, new vp_GlobalCallback<bool>(ShowHPEffect));
    }

    void Start()
    {
        isCoolingTime = false;
        updateTime = 0f;
        itemNum = ItemManager.instance.getItemNumById(PVPHPID);
        refreshItemNum();
    }

    void ShowHPEffect(bool _show)
    {
        // The effect can only be shown while at least one item remains; with zero or fewer items,
        // any request hides it.
        if (itemNum > 0)
        {
            m_HpEffect.gameObject.SetActive(_show);
        }
        else
        {
            m_HpEffect.gameObject.SetActive(false);
        }
    }

    void minItemNum(ObscuredInt itemID)
    {
        if (ItemManager.instance.getItemNumById(itemID) > 0)
        {//避免二次点击数量变少
            GameDefine.ObjectInfo itemObject = new GameDefine.ObjectInfo();
            itemObject.objectType = GameDefine.EN_ObjectType.ObjectItem;
            itemObject.objectNum = -1;
            itemObject.objectId = itemID;
            AddObjectManager.Instance.AddObjectByObjectInfo(itemObject, 16);
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_useItem, 1);
        }

        // The local count drops on every call, even when the inventory deduction above was
        // skipped. For example, with the manager at 0 and the local count at 1, the label shows 0
        // and the button grays.
        itemNum = itemNum - 1;

        refreshItemNum();
    }

    void refreshItemNum()
    {
        m_CountText.text = itemNum.ToString(); 
        // Gray marks an empty slot only outside PUBG mode; this method never sets the colors back
        // when the count rises again.
        if (itemNum <= 0&& !GlobalLevelData.Instance.IsPUBG())
		{
			GetComponent<Image>().color = Color.gray;
			transform.FindChild("Image").GetComponent<Image>().color = Color.gray;
            m_CountText.color = Color.gray;
		}
    }

    void updateItemNum()
    {
        itemNum = ItemManager.instance.getItemNumById(PVPHPID);
        refreshItemNum();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }
        // The click only sends the request; the item is consumed and the cooldown started later,
        // when UIADDHP arrives.
        if (!isCoolingTime && itemNum > 0)
        {
            vp_GlobalEvent.Send(EventName.SKILLADDHP);
        }
    }

	void Update () {
	   if (isCoolingTime)
        {
            coolingProgressAction();
        }
	}

    void UIAddHp()
    {
        minItemNum(PVPHPID);
		
        GameStatistics.addHpItemCount(1);
		
        isCoolingTime = true;
        updateTime = 0f;
        coolingProgress.fillAmount = 1f;
        // The cooldown flag is cleared by this timer, not by the fill reaching zero.
        Invoke("CoolingEnding", CoolingTime);
    }

    void coolingProgressAction()
    {
        updateTime = updateTime + Time.deltaTime;

        // The fill falls linearly from 1 to 0 over CoolingTime: 1.5 s in gives 0.5, and because
        // Lerp clamps its factor, the fill stays at 0 after 3 s.
        float _progress = Mathf.Lerp(1f,0f, updateTime / CoolingTime);
        coolingProgress.fillAmount = _progress;
    }

    public void CoolingEnding()
    {       
        isCoolingTime = false;
    }
}
