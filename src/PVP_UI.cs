/*
 * The entry screen of the PVP menu, letting the player choose between the base panel and the PVP
 * panel. Opening it resets to the mode selection, updates both buttons' locks and fetches honor
 * data. Choosing a mode first makes sure a UID exists, then fetches the player state. With a
 * nickname and a status 0 reply, it opens the chosen panel. The back event steps from a panel to
 * the selection, and from the selection out of the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using Network;
using pvp;

public class PVP_UI : MonoBehaviour
{
    private Button m_baseButton;

    private Button m_pvpButton;

    private PVP_BaseUI m_basePanel;

    private PVP_PvpUI m_pvpPanel;

    private GameObject m_modeSelection;

    private GameObject m_BaseMask;
    private GameObject m_PvpMask;

    /// <summary>
    /// The mode chosen before the network calls. ShowState reads it once the replies arrive.
    /// </summary>
    private ObscuredBool m_gotoBase = false;

    void Awake()
    {
        m_baseButton = transform.Find("ModeSelectionPanel/BaseButton").GetComponent<Button>();
        m_pvpButton = transform.Find("ModeSelectionPanel/PvpButton").GetComponent<Button>();
        m_basePanel = transform.Find("BasePanel").GetComponent<PVP_BaseUI>();
        m_pvpPanel = transform.Find("PvpPanel").GetComponent<PVP_PvpUI>();
        m_modeSelection = transform.Find("ModeSelectionPanel").gameObject;

        m_BaseMask = transform.Find("ModeSelectionPanel/BaseButton/Mask").gameObject;
        m_PvpMask = transform.Find("ModeSelectionPanel/PvpButton/Mask").gameObject;
        // Listeners are bound in Awake and removed only in OnDestroy, so disabling and re-enabling
        // does not double them.
        RegisterAllMessages();
        MainFunc.HonorShop = gameObject;
    }


    private void OnEnable()
    {
        HonorShopManager.Instance.SetGoodsBuyNum();
        m_basePanel.gameObject.SetActive(false);
        m_pvpPanel.gameObject.SetActive(false);
        m_modeSelection.SetActive(true);
        UnlockBase();
        UnlockPvp();
        // Honor is requested only inside the callback, after the first request finishes, whatever
        // its status.
        PvpNetManager.Instance.NetGetGunGebris(delegate(GlobalData.NetStatus _Callback)
        {
            PvpNetManager.Instance.GetHonor();
        });
    }

    private void OnDestroy()
    {
        UnregisterAllMessages();
    }

    #region 所有消息绑定与解除绑定
    /// <summary>
    /// 绑定所有消息
    /// </summary>
    void RegisterAllMessages()
    {
        m_baseButton.onClick.AddListener(() =>
        {
            ChooseMode(true);
        });

        m_pvpButton.onClick.AddListener(() =>
        {
            ChooseMode(false);
        });
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
    }
    /// <summary>
    /// 解除绑定所有消息
    /// </summary>
    void UnregisterAllMessages()
    {
        m_baseButton.onClick.RemoveAllListeners();
        m_pvpButton.onClick.RemoveAllListeners();
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
    }
    #endregion

    private void OnBackMain()
    {
        // If a different PVP canvas is active, this screen hides but re-activates its base panel,
        // so it reopens there. Otherwise back closes an open panel, and from the selection it
        // leaves the menu.
        if (MainFunc.m_PVPCanvas != null && MainFunc.m_PVPCanvas != gameObject && MainFunc.m_PVPCanvas.activeInHierarchy)
        {
            gameObject.SetActive(false);
            m_basePanel.gameObject.SetActive(true);
            DataReportManager.instance.ReportEnterReset();
        }
        else if (m_basePanel.gameObject.activeInHierarchy)
        {
            m_basePanel.gameObject.SetActive(false);
            m_modeSelection.SetActive(true);
        }
        else if (m_pvpPanel.gameObject.activeInHierarchy)
        {
            m_pvpPanel.gameObject.SetActive(false);
            m_modeSelection.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            MainFunc.back();
        }
    }

    public void ChooseMode(ObscuredBool _base)
    {
        m_gotoBase = _base;
        // UID 0 means none has been issued. One is requested, and the flow resumes in ShowUid,
        // which reaches GetPlayerState after the statistics upload.
        if (SaveManager.Instance.GetUID() == 0)
        {
            GetUid();
            SaveManager.Instance.SaveNotice(1);
            return;
        }
        GetPlayerState();
    }

    private void GetUid()
    {
        uint cmd = 100000u;

        GetUidReq req = new GetUidReq();
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, ShowUid);
    }

    private void ShowUid(uint cmd, byte[] content)
    {
        GetUidRes res = PackCodec.Deserialize<GetUidRes>(content);

        if (res != null && res.status == 0)
        {
            // The new UID is saved under the UID key and starting item counts are set before the
            // statistics upload, whose completion starts the state request.
            PlayerPrefs.SetInt("UID", res.uid);
            NetWorkUtil.Log(string.Empty + res.uid);
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum(8012, 2);
            NetUtil.Instance.UploadStatistics(GetPlayerState);
        }
        else
        {
            // A null reply is reported as error -2; otherwise the server status is reported.
            PopUiManager.GetInstance().ShowNetError(res == null ? -2 : res.status);
        }
    }

    private void GetPlayerState()
    {
        NetUtil.Instance.GetPlayerState(ShowState);
    }

    private void ShowState(uint _cmd, byte[] _content)
    {
        GetPlayerStateRes res = PackCodec.Deserialize<GetPlayerStateRes>(_content);

        if (res != null)
        {
            // Without a nickname the naming popup opens and no panel is shown, so the player must
            // choose a mode again.
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
                return;
            }
            else
            {
                if (res.status == 0)
                {
                    if (m_gotoBase)
                    {
                        // Init runs before activation for the base panel but after it for the PVP
                        // panel. SetActive(true) runs a panel's enable callbacks at once, so they
                        // come after Init for the base panel and before it for the PVP panel.
                        m_basePanel.Init(res);
                        m_basePanel.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_pvpPanel.gameObject.SetActive(true);
                        m_pvpPanel.Init();
                    }
                    m_modeSelection.SetActive(false);
                }
                else
                {
                    PopUiManager.GetInstance().ShowNetError(res == null ? -2 : res.status);
                }
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? -2 : res.status);
        }
    }

    /// <summary>
    /// 返回基地
    /// </summary>
    public void ForBaseBack()
    {
        // If this object was inactive, SetActive runs OnEnable, which resets to the mode
        // selection. The following lines must come after it to land on the base panel.
        gameObject.SetActive(true);
        m_modeSelection.SetActive(false);
        m_basePanel.gameObject.SetActive(true);
        m_pvpPanel.gameObject.SetActive(false);
        MainFunc.m_currentMenu = MainFunc.m_PVPCanvas;
    }

    private void UnlockBase()
    {
        // Editor and debug builds always unlock. Elsewhere this needs GetlevelIsUnlock(25) on
        // ModeGroup[1], the same check UnlockPvp uses.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
        {
            m_BaseMask.SetActive(false);
            m_baseButton.enabled = true;
        }
        else
        {
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
            {
                m_BaseMask.SetActive(false);
                m_baseButton.enabled = true;
            }
            else
            {
                m_BaseMask.SetActive(true);
                // Disabling the Button component blocks clicks while the mask is shown.
                m_baseButton.enabled = false;
            }
        }
    }

    private void UnlockPvp()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
        {
            m_PvpMask.SetActive(false);
            m_pvpButton.enabled = true;
        }
        else
        {
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
            {
                m_PvpMask.SetActive(false);
                m_pvpButton.enabled = true;
            }
            else
            {
                m_PvpMask.SetActive(true);
                m_pvpButton.enabled = false;
            }
        }
    }
}
