/*
 * Shows an item tip. UpDateUI fills in the item's name, icon and amount from a Debris record and
 * the GunDebris table. ShowGainWay then rebuilds a list of buttons from the item's pipe-separated
 * mode codes. Each button jumps to a game mode: it hides the current main menu, reuses or creates
 * that mode's canvas, records it as MainFunc.m_currentMenu and hides this tip's parent. Infinite
 * mode first checks for a uid and, if there is none, requests one, uploads statistics and prompts
 * for a nickname.
 */
using UnityEngine;
using UnityEngine.UI;

public class UItip : MonoBehaviour
{
    /// <summary>
    /// Last item passed to UpDateUI, including null; ShowGainWay reads its id.
    /// </summary>
    [HideInInspector]
    public Debris curData;

    Text m_amount;
    Text m_name;
    Image iconImage;
    Button closeButton;

    int mHaveNumber = 0;
    float price = 0;  //出售单价

    /// <summary>
    /// Container for the gain-way buttons; its start position is saved in Awake and restored on
    /// every enable.
    /// </summary>
    GameObject m_rectnode; //获取途径
    Vector3 m_origin;

    void Awake()
    {
        iconImage = transform.Find("Panel/ImageSellQuality/itembg/ImageSellItem").GetComponent<Image>();
        closeButton = transform.Find("TitleBg/Close").GetComponent<Button>();
        m_name = transform.Find("Panel/ImageSellQuality/namebg/TextSellName").GetComponent<Text>();
        m_amount = transform.Find("Panel/ImageSellQuality/TextItemNum").GetComponent<Text>();
        m_rectnode = transform.Find("Panel/Image/TipRect").gameObject;
        m_origin = m_rectnode.transform.localPosition;
    }
    void OnEnable()
    {
        // Paired with RemoveAllListeners in OnDisable, so each enable leaves exactly one close
        // listener. Closing hides the parent object, not just this component's object.
        closeButton.onClick.AddListener(delegate() { transform.parent.gameObject.SetActive(false); });

        // Moves the button container back to where it was at Awake, undoing any movement from the
        // last time the tip was open.
        m_rectnode.transform.localPosition = m_origin;
    }

    void OnDisable()
    {
        closeButton.onClick.RemoveAllListeners();
    }

       //更新显示
    public void UpDateUI(Debris item)
    {
        curData = item;
        // A null item is stored, but the previous name, icon, amount and buttons stay on screen.
        if (curData == null)
        {
            return;
        }
        string name = GunDebris.Instance().getById(curData.id.ToString(), "name");
        m_name.text = name;
        iconImage.sprite = IconManager.Instance.GetSpriteByImgName(GunDebris.Instance().getById(curData.id.ToString(), "pic"));
        // Any exception while reading the amount is swallowed, leaving the old amount text in
        // place.
        try
        {
            int num = curData.num;
            m_amount.text = curData.num + "";
        }
        catch (System.Exception)
        {

        }

        ShowGainWay();//获取途径
    }


    //获取途径
    void ShowGainWay()
    {
        // Clears the previous item's buttons before building new ones.
        DestroyGainWay();

        string strMode = GunDebris.Instance().getById(curData.id.ToString(), "modeid");

        // An empty code or -1 means no gain ways, so the container stays empty.
        if (strMode == "-1" || string.IsNullOrEmpty(strMode))
        {
            return;
        }
        // Each code becomes one button; e.g. "1|3" yields the story and co-op buttons. Empty
        // pieces, as in "1||3", are skipped, and int.Parse throws on a non-numeric piece.
        string[] arr = strMode.Split('|');
        for (int i = 0; i < arr.Length; ++i)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                continue;
            }
            UnityEngine.Events.UnityAction listener=null;

            string buttonName = null;
            switch (int.Parse(arr[i]))
            {
                case 0:
                    {
                        strMode = string.Empty;
                        break;
                    }
                case 1:
                    {
                        listener = GotoSceneMode ;
                        buttonName = "剧情闯关";
                        break;
                    }
                case 2:
                    {
                        listener = GotoinfiniteMode;
                        buttonName = "无尽模式";
                        break;
                    }
                case 3:
                    {
                        listener = GotoPveMode;
                        buttonName = "合作模式";
                        break;
                    }
                case 4:
                    {
                        listener = GotoBaseMode;
                        buttonName = "基地对抗";
                        break;
                    }
                case 5:
                    {
                        listener = GotoPVPMode;
                        buttonName = "实时对战";
                        break;
                    }
                case 6:
                    {
                        listener = GotoPUNGMode;
                        buttonName = "荒野逃生";
                        break;
                    }
            }
            // Code 0, or any code outside 1 to 6, leaves no button name and ends the whole method,
            // so codes after it get no button.
            if (string.IsNullOrEmpty(buttonName))
            {
                return;
            }
            GameObject  goSellItem = (GameObject)Instantiate(Resources.Load("common/TipUIItem")); 
            goSellItem.transform.SetParent(m_rectnode.transform);
            // SetParent keeps world scale by default, so the local scale is reset to one under the
            // container.
            goSellItem.transform.localScale = Vector3.one;
            TipUIItem sellItem = (TipUIItem)goSellItem.GetComponent(typeof(TipUIItem));
            sellItem.SetUITip(buttonName,listener);
        }
    }

    void DestroyGainWay()
    {
       // Destroy is deferred to the end of the frame, so the child count and indices stay stable
       // while this loop runs.
       if (m_rectnode.transform.childCount != 0)
        {
            int _Cnt = m_rectnode.transform.childCount;
            for (int i = 0; i < _Cnt; i++)
            {
                Destroy(m_rectnode.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Opens co-op with no lock, uid or nickname check.
    /// </summary>
    void GotoPveMode()//合作模式
    {
        MainFunc.GotoPVE();
        GuideSystem.NoShieldTouch();
        transform.parent.gameObject.SetActive(false);
    }
    void GotoSceneMode()//闯关模式
    {
        // Runs only when mode group 1's LockState is not -1; otherwise the click does nothing and
        // the tip stays open.
        if (SaveManager.Instance.ModeGroup[1].LockState != -1)
        {
            GuideSystem.ShieldTouch();
            // Tells the guide system the scene button was clicked, then moves the guide from NONE
            // to CLICK_LEVEL.
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "SceneButton");
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", (int)MainUiStatus.NONE);
            vp_GlobalEvent<int>.Send("GUIDE_START", (int)MainUiStatus.CLICK_LEVEL);

            AudioMusicManager.PlayEffectByID("UI_button");
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
            // InstantiateAdventure is called on every entry. Its result is kept only when no
            // adventure menu is cached yet; otherwise the cached menu is shown.
            GameObject temp = MainSceneControl.Instance.InstantiateAdventure();
            transform.parent.gameObject.SetActive(false);
            MainFunc.m_currentMenu.SetActive(false);

            if (MainFunc.m_adventureMenu == null)
                MainFunc.m_adventureMenu = temp;
            if (MainFunc.m_adventureMenu.activeInHierarchy == false)
                MainFunc.m_adventureMenu.SetActive(true);
            MainFunc.m_currentMenu = MainFunc.m_adventureMenu;

            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);

        }
    }
    void GotoinfiniteMode()//无尽模式
    {
        if (SaveManager.Instance.ModeGroup[2].LockState != -1)
        {
            // Without a uid, a request is sent and nothing opens. The player has to click again
            // once ShowUid has run, which may prompt for a nickname.
            if (SaveManager.Instance.GetUID() == 0)//如果没有记录uid 就先要请求服务器分配一个uid
            {
                GetUid();
            }
            else if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
            }
            else
            {
                AudioMusicManager.PlayEffectByID("UI_button");
                MainFunc.m_currentMenu.SetActive(false);
                // Reuses the cached rank canvas only when it exists and is inactive. When it is
                // null or already active, a new one is instantiated and replaces the cache.
                if (MainFunc.m_rankCanvas != null && MainFunc.m_rankCanvas.activeInHierarchy == false)
                {
                    MainFunc.m_rankCanvas.SetActive(true);
                    MainFunc.m_currentMenu = MainFunc.m_rankCanvas;
                }
                else
                {
                    MainFunc.m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
                    MainFunc.m_currentMenu = MainFunc.m_rankCanvas;
                }
                transform.parent.gameObject.SetActive(false);
                vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);


                // Reports the unlock level of mode group 1, the group checked for story mode,
                // under the endnessPush point.
                PushManager.Instance.PushPoint("endnessPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
            }
        }
    }
    /// <summary>
    /// Base battle and realtime battle open the same PVP canvas and differ only in the flag passed
    /// to ChooseMode.
    /// </summary>
    void GotoBaseMode()//基地对抗
    {
        GotoPVPMode1();
        MainFunc.m_PVPCanvas.GetComponent<PVP_UI>().ChooseMode(true);
    }
    void GotoPVPMode()//实时对战
    {
        GotoPVPMode1();
        MainFunc.m_PVPCanvas.GetComponent<PVP_UI>().ChooseMode(false);
    }
    void GotoPVPMode1()
    {
        // Mode group 201 gates both PVP entries. The guide event at the end is sent whether or not
        // the mode is unlocked.
        if (SaveManager.Instance.ModeGroup[201].LockState != -1)
        {
            GlobalData.m_ExitToFrom = 1;
            AudioMusicManager.PlayEffectByID("UI_button");
            MainFunc.m_currentMenu.SetActive(false);
            // Same reuse rule as the rank canvas: a canvas that is null or already active is
            // replaced by a new instance.
            if (MainFunc.m_PVPCanvas != null && MainFunc.m_PVPCanvas.activeInHierarchy == false)
            {
                MainFunc.m_PVPCanvas.SetActive(true);
                MainFunc.m_currentMenu = MainFunc.m_PVPCanvas;
            }
            else
            {
                MainFunc.m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
                MainFunc.m_currentMenu = MainFunc.m_PVPCanvas;
            }
            transform.parent.gameObject.SetActive(false);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "PVPButton");
    }

    void GotoPveMode1()//合作模式
    {
        // Returns silently when there is no uid, without requesting one.
        if (SaveManager.Instance.GetUID() == 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
            return;
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        MainFunc.m_currentMenu.SetActive(false);
        if (MainFunc.m_PVECanvas != null && MainFunc.m_PVECanvas.activeInHierarchy == false)
        {
            MainFunc.m_PVECanvas.SetActive(true);
            MainFunc.m_currentMenu = MainFunc.m_PVECanvas;
        }
        else
        {
            MainFunc.m_PVECanvas = MainSceneControl.Instance.InstantiatePVP();
            MainFunc.m_currentMenu = MainFunc.m_PVECanvas;
        }
        transform.parent.gameObject.SetActive(false);
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
    }

    //荒野逃生
    void GotoPUNGMode()
    {
        // Unlike infinite mode, a missing uid just returns here and no uid request is sent.
        if (SaveManager.Instance.GetUID() == 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
            return;
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        MainFunc.m_currentMenu.SetActive(false);
        // Same reuse-or-instantiate rule as the other mode canvases.
        if (MainFunc.m_PUNGCanvas != null && MainFunc.m_PUNGCanvas.activeInHierarchy == false)
        {
            MainFunc.m_PUNGCanvas.SetActive(true);
            MainFunc.m_currentMenu = MainFunc.m_PUNGCanvas;
        }
        else
        {
            MainFunc.m_PUNGCanvas = MainSceneControl.Instance.InstantiatePUNG();
            MainFunc.m_currentMenu = MainFunc.m_PUNGCanvas;
        }
        transform.parent.gameObject.SetActive(false);
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        vp_GlobalEvent.Send(EventName.CHANGEPUBGBG);//pubg PVPMenu切换到Menu时 变换背景
    }


     //获取uid
    void GetUid()
    {
        uint token = 100000;

        pvp.GetUidReq request = new pvp.GetUidReq();


        // The reply goes to ShowUid, which continues the uid flow.
        HttpUtility.Instance.HttpRequest(3, false, true, token, request, ShowUid);
    }

    //显示uid
    void ShowUid(uint cmd, byte[] content)
    {
        // Only a non-null reply with status 0 counts as success.
        pvp.GetUidRes msg = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);
        if (msg != null && msg.status == 0)
        {
            //保存uid
            PlayerPrefs.SetInt("UID", msg.uid);

            NetWorkUtil.Log("" + msg.uid);
            //发放新手奖励
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum(8012,2);

            //统计数据
            CommitStatistics();
        }
        else
        {
            // A null reply reports error code -2; otherwise the server status is shown.
            PopUiManager.GetInstance().ShowNetError(msg == null ? -2 : msg.status);
        }
    }


    //提交统计结果
    void CommitStatistics()
    {
        //统计唯一用户id结果
        NetUtil.Instance.UploadStatistics(RegisterName);
    }

    //注册昵称
    void RegisterName()
    {
        //检测昵称
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
    }
}
