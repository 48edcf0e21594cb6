/*
 * Drives a shop panel with three tabs (money, honor and discount), each made of a Toggle, a
 * content object and a lock overlay. Awake caches these children by path and hides the whole
 * discount tab when SdkManager turns cheap offers off. Each ShowXStore(true) opens its own tab and
 * calls the other two with false, which only closes them, so the calls never loop. The honor tab
 * first needs a server UID. Without one, it sends a request whose reply stores the UID, grants
 * items, uploads statistics and fetches player state, which may open the nickname prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIShop : MonoBehaviour {

    private Toggle moneyToggle;
    private Toggle honorToggle;
    private Toggle DisToggle;

    private GameObject moneyLockGo;
    private GameObject honorLockGo;
    private GameObject DisLockGo;

    private GameObject MoneyGo;
    private GameObject honorGo;
    private GameObject DisGo;

    /// <summary>
    /// Starts as true, but Awake overwrites it from SdkManager. When false, the discount tab is
    /// hidden and ShowDisStore sends open requests to the honor store.
    /// </summary>
    private bool isshowcheap = true;
    void Awake()
    {
        moneyToggle = transform.Find("ToggleGroup/MoneyToggle").GetComponent<Toggle>();
        honorToggle = transform.Find("ToggleGroup/HonorToggle").GetComponent<Toggle>();
        DisToggle = transform.Find("ToggleGroup/DiscountToggle").GetComponent<Toggle>();

        moneyLockGo = transform.Find("ToggleGroup/MoneyToggle/LockImage").gameObject;
        honorLockGo = transform.Find("ToggleGroup/HonorToggle/LockImage").gameObject;
        DisLockGo = transform.Find("ToggleGroup/DiscountToggle/LockImage").gameObject;

        MoneyGo = transform.Find("shopUi").gameObject;
        honorGo = transform.Find("UIHonorShop").gameObject;
        DisGo = transform.Find("UIDisShop").gameObject;

        isshowcheap = SdkManager.GetInstance().isShowCheap;
        if (!isshowcheap)
        {
            DisGo.SetActive(false);
            DisToggle.gameObject.SetActive(false);
            DisLockGo.gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Listeners are added on every enable and cleared with RemoveAllListeners on disable, so
        // re-enabling never stacks duplicate handlers.
        moneyToggle.onValueChanged.AddListener(ShowMoneyStore);
        honorToggle.onValueChanged.AddListener(ShowHonorStore);
        DisToggle.onValueChanged.AddListener(ShowDisStore);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
        GuideSystem.NoShieldTouch();
    }

    void OnDisable()
    {
        moneyToggle.onValueChanged.RemoveAllListeners();
        honorToggle.onValueChanged.RemoveAllListeners();
        DisToggle.onValueChanged.RemoveAllListeners();
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
    }

    void OnBackMain()
    {
        MainFunc.back();
    }

    /// <summary>
    /// The parameterless form can be called from buttons or other code. The bool overload is the
    /// one the toggle listener calls with the toggle's new isOn value.
    /// </summary>
    public void ShowMoneyStore()
    {
        ShowMoneyStore(true);
    }

    private void ShowMoneyStore(bool isOn)
    {
        if(isOn)
        {
            // Setting isOn raises onValueChanged only when the value changes. The re-entered
            // ShowMoneyStore(true) then finds the toggle already on and goes no further.
            moneyToggle.isOn = true;
            MoneyGo.SetActive(true);
            moneyLockGo.SetActive(false);
            ShowHonorStore(false);
            ShowDisStore(false);
        }else
        {
            moneyToggle.isOn = false;
            MoneyGo.SetActive(false);
            moneyLockGo.SetActive(true);
        }
    }

    public void ShowHonorStore()
    {
        ShowHonorStore(true);
    }

    private void ShowHonorStore(bool isOn)
    {
        if(isOn)
        {
            // A UID of zero means there is no server identity yet. The honor tab stays closed and
            // a UID request is sent instead.
            if (SaveManager.Instance.GetUID() == 0)
            {
                GetUid();
            }
            else
            {
                // Editor and debug builds skip the level check. Otherwise the honor tab needs
                // level 25 of ModeGroup[1] to be unlocked.
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild ||
                    SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
                {
                    honorLockGo.SetActive(false);
                    honorToggle.isOn = true;
                    honorGo.SetActive(true);
                    ShowMoneyStore(false);
                    ShowDisStore(false);
                }
                else
                {
                    // When the honor tab is locked, the view falls back to the money store and a
                    // notice dialog explains the lock.
                    ShowMoneyStore(true);
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第五章解锁荣誉商店", false);
                }
            }
        }else
        {
            honorToggle.isOn = false;
            honorGo.SetActive(false);
            honorLockGo.SetActive(true);
        }
    }
    public void ShowDisStore()
    {
        ShowDisStore(true);
    }
    private void ShowDisStore(bool isOn)
    {
        // With cheap offers off, a request to open this tab becomes a request to open the honor
        // store. A close request does nothing, because the tab is already hidden.
        if(!isshowcheap)
        {
            if (isOn)
            {
                ShowHonorStore(true);
            }
        }
        if(!isshowcheap)
        {
            return;
        }
        if (isOn)
        {
            // Uses the same editor and debug bypass as the honor tab, but gates on level 6 of
            // ModeGroup[1].
            if (
                Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Debug.isDebugBuild ||
                SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(6)
                )
            {
                // This payment notice window is created every time the discount tab opens, before
                // the tab becomes visible.
                GameObject obj = PopUiManager.GetInstance().CreatePopUI("common/WindowOnlyMsg", BuyManager.EN_KindType.e_Null);
                obj.GetComponent<WindowOnlyMsg>().SetDialog("特惠商城中可使用微信，或者支付宝进行购买道具。优惠多多，最低折扣1折起", "温 馨 提 示", false, true);
                DisLockGo.SetActive(false);
                ShowHonorStore(false);
                ShowMoneyStore(false);
                DisToggle.isOn = true;
                DisGo.SetActive(true);
            }
            else
            {
                ShowHonorStore(false);
                ShowMoneyStore(true);
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第六关解锁特惠商城", false);
            }
        }
        else
        {
            DisToggle.isOn = false;
            DisGo.SetActive(false);
            DisLockGo.SetActive(true);
        }
    }

    private void GetUid()
    {
        // The command id and an empty request object go to HttpRequest, and ShowUid receives the
        // raw reply bytes.
        uint cmd = 100000;
        pvp.GetUidReq info = new pvp.GetUidReq();
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, info, ShowUid);
    }


    void ShowUid(uint cmd,byte[] content)
    {
        pvp.GetUidRes info = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);
        // Only a non-null reply with status 0 is acted on. Any other reply is ignored here.
        if (info != null && info.status == 0)
        {
            PlayerPrefs.SetInt("UID", info.uid);
            NetWorkUtil.Log(string.Empty + info.uid);

            // Adds 3 of item 404 and 2 of item 8012 to the current counts, once for each
            // successful UID reply.
            ItemManager.instance.SetItemNum(404, ItemManager.instance.getItemNumById(404) + 3);
            ItemManager.instance.SetItemNum(8012, ItemManager.instance.getItemNumById(8012) + 2);
            // GetPlayerState is passed as the upload's callback, which chains the player-state
            // request after the statistics upload.
            NetUtil.Instance.UploadStatistics(GetPlayerState);
        }
    }

    void GetPlayerState()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerState);
    }

    protected void OnGetPlayerState(uint _cmd, byte[] _content)
    {
        pvp.GetPlayerStateRes info = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(_content);
        if (info != null)
        {
            // A player who has no network name yet is shown the nickname popup over the 3D
            // background.
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
            }
        }
        else
        {
            // This branch is reached only when the reply failed to deserialize, so the error code
            // passed is always -2.
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(info == null ? -2 : info.status);
        }
    }


}
