/*
 * A panel that offers a download prompt and then a one-time 200-diamond reward. Two flags saved in
 * SaveManager, "downloaded" and "reward claimed", are the source of truth. Fresh copies them into
 * local fields and shows either the download button or the reward button. Listeners are attached
 * and Fresh runs on each enable, and the listeners are removed on disable. GoDownLoad sets the
 * downloaded flag and opens the browser through the SDK. GetReward grants diamonds only when the
 * player has downloaded and not yet claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UiGuMiVideo : MonoBehaviour {
    Button m_DownLoad, m_GetReward, m_close;
    /// <summary>
    /// These are copies refreshed by Fresh; SaveManager holds the values that persist.
    /// </summary>
    ObscuredBool isget = false;//是否获得了奖励
    ObscuredBool isDownLoad = false;
    void Awake()
    {
        m_DownLoad = transform.Find("root/SubscribeB").GetComponent(typeof(Button)) as Button;
        m_GetReward = transform.Find("root/GAward").GetComponent(typeof(Button)) as Button;
        m_close = transform.Find("root/CloseButton").GetComponent(typeof(Button)) as Button;

    }
    void OnEnable()
    {
        RegisterAllMessages();

    }

    void OnDisable()
    {
        UnregisterAllMessages();
    }

    private void RegisterAllMessages()
    {
        Fresh();
        m_DownLoad.onClick.AddListener(GoDownLoad);
        m_GetReward.onClick.AddListener(GetReward);
        m_close.onClick.AddListener(() => { gameObject.SetActive(false); });


    }
    private void UnregisterAllMessages()
    {
        m_DownLoad.onClick.RemoveAllListeners();
        m_GetReward.onClick.RemoveAllListeners();
        m_close.onClick.RemoveAllListeners();
    }
    

    /// <summary>
    /// 前往下载
    /// </summary>
    void GoDownLoad()
    {
        // The flag is saved when the button is pressed, before the browser opens, so the reward
        // button appears on the following Fresh.
        SaveManager.Instance.SetGuMiVideo(true);
        SdkManager.GetInstance().CallSDKMethod("openBrowser");
        Fresh();
    }
    /// <summary>
    /// 获取奖励
    /// </summary>
    void GetReward()
    {
        // Any case other than downloaded-and-unclaimed falls through to the already-claimed
        // message.
        if (isDownLoad == true)
        {
            if (isget == false)
            {
                GameDefine.ObjectInfo objList = new GameDefine.ObjectInfo();
                objList.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
                objList.objectId = -1;
                objList.objectNum = 200;
                // The grant uses object type diamond with id -1, 200 units and source 92.
                AddObjectManager.Instance.AddObjectByObjectInfo(objList, 92);//添加钻石
                // The claim is saved before Fresh rereads it, so isget becomes true and a second
                // press shows the already-claimed message, including after a restart.
                SaveManager.Instance.SetIsGetReward(true);//是否领取奖励了
                Fresh();
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "恭喜您获取200钻石奖励");
                return;
            }

        }
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "您已领取奖励，请勿重复领取");
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    void Fresh()
    {
        isDownLoad = SaveManager.Instance.GetGuMiVideo();
        isget = SaveManager.Instance.GetIsGetReward();
        if (isDownLoad == true)
        {
            m_DownLoad.gameObject.SetActive(false);
            m_GetReward.gameObject.SetActive(true);
        }
        else
        {
            m_DownLoad.gameObject.SetActive(true);
            m_GetReward.gameObject.SetActive(false);
        }

    }

}
