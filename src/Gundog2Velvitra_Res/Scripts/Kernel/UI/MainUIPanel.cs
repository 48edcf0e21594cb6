/*
 * Runs the main menu's secondary panels. Awake locates the help, about, announcement, settings,
 * gift, info and character shop children and hides them all. Button listeners and the
 * OPEN_ANNOUNCEMENT handler are attached on enable and removed on disable. Start shows the pending
 * pop-up at EnterPopMgr.ShowIndex; opening the announcement advances that index, and closing it
 * calls EnterPopMgr.PopCount. The help and about panels replace the settings panel and their back
 * buttons restore it, while the character shop is seeded and then reverted through CHANG_CHARACTER
 * events.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUIPanel : MonoBehaviour
{
    private Transform _transform;
    private Transform m_HelpPanel;
    private Transform m_AboutPanel;
    private Transform m_announcementPanel;
    private Transform m_SettingPanel;
    private Transform m_NewPlayerGiftPanel;
    private Transform m_PanelInfo;
    private Transform m_CharacterBuy;
    private CharacterBuyPanel m_characterBuyPanel;
    private Button m_CdKeyB;
    private Button m_HelpB;
    private Button m_AboutGameB;
    private Button m_HelpCloseB;
    private Button m_AboutGameCloseB;
    private Button m_SettingCloseB;
    private Button m_announcementCloseB;
    private Button m_testInfoB;
    private Text m_announcementInfoT;
    private void Awake()
    {
        _transform = transform;
        m_HelpPanel = _transform.Find("HelpPanel");
        m_AboutPanel = _transform.Find("AboutPanel");
        m_announcementPanel = _transform.Find("UpdateInfoPanel");
        m_SettingPanel = _transform.Find("SettingPanel");
        m_NewPlayerGiftPanel = _transform.Find("NewPlayerGiftPanel");
        m_PanelInfo = _transform.Find("PanelInfo");
        m_CharacterBuy = _transform.Find("CharacterBuy");
        m_CdKeyB = m_SettingPanel.Find("bg/CdKey").GetComponent(typeof(Button)) as Button;
        m_HelpB = m_SettingPanel.Find("bg/Help").GetComponent(typeof(Button)) as Button;
        m_AboutGameB = m_SettingPanel.Find("bg/AboutGame").GetComponent(typeof(Button)) as Button;
        m_HelpCloseB = m_HelpPanel.Find("bg/back").GetComponent(typeof(Button)) as Button;
        m_AboutGameCloseB = m_AboutPanel.Find("bg/back").GetComponent(typeof(Button)) as Button;
        m_SettingCloseB = m_SettingPanel.Find("bg/back").GetComponent(typeof(Button)) as Button;
        m_announcementCloseB = m_announcementPanel.Find("bg/confirm").GetComponent(typeof(Button)) as Button;
        m_testInfoB = _transform.Find("SettingPanel/TestInfo").GetComponent(typeof(Button)) as Button;
        m_announcementInfoT = transform.Find("UpdateInfoPanel/bg/scrollrect/updateInfo").GetComponent<Text>();
        m_characterBuyPanel = m_CharacterBuy.GetComponent<CharacterBuyPanel>();
        // All sub-panels start hidden, whatever their state in the scene.
        m_HelpPanel.gameObject.SetActive(false);
        m_AboutPanel.gameObject.SetActive(false);
        m_announcementPanel.gameObject.SetActive(false);
        m_SettingPanel.gameObject.SetActive(false);
        m_NewPlayerGiftPanel.gameObject.SetActive(false);
        m_PanelInfo.gameObject.SetActive(false);
        m_CharacterBuy.gameObject.SetActive(false);
        // The test info button is activated in debug builds, in the Windows editor or when
        // TestInfoBoard.PhoneOpenTestBoard is set; otherwise its scene state is left as it is.
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor||TestInfoBoard.PhoneOpenTestBoard)
        {
            m_testInfoB.gameObject.SetActive(true);
        }
    }
    private void Start()
    {
        PopAll();
    }
    private void OnEnable()
    {
        m_CdKeyB.onClick.AddListener(ResponseCdKey);
        m_HelpB.onClick.AddListener(ResponseHelp);
        m_AboutGameB.onClick.AddListener(ResponseAboutGame);
        m_HelpCloseB.onClick.AddListener(backSettingPanel);
        m_AboutGameCloseB.onClick.AddListener(backSettingPanel);
        m_SettingCloseB.onClick.AddListener(CloseSettingPanel);
        m_announcementCloseB.onClick.AddListener(CloseAnnouncement);
        m_testInfoB.onClick.AddListener(ResponseTestInfo);
        vp_GlobalEvent.Register(EventName.OPEN_ANNOUNCEMENT, OpenAnnouncement);
    }
    private void OnDisable()
    {
        // RemoveAllListeners also drops any listeners added to these buttons elsewhere, not only
        // the ones added in OnEnable.
        m_CdKeyB.onClick.RemoveAllListeners();
        m_HelpB.onClick.RemoveAllListeners();
        m_AboutGameB.onClick.RemoveAllListeners();
        m_HelpCloseB.onClick.RemoveAllListeners();
        m_AboutGameCloseB.onClick.RemoveAllListeners();
        m_SettingCloseB.onClick.RemoveAllListeners();
        m_announcementCloseB.onClick.RemoveAllListeners();
        m_testInfoB.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.OPEN_ANNOUNCEMENT, OpenAnnouncement);
    }
    private void PopAll()
    {
        // The dictionary is indexed by ShowIndex, so when it has entries ShowIndex must be one of
        // its keys.
        if (EnterPopMgr.PopDic.Count > 0)
        {
            PopUiManager.GetInstance().ShowPopUI(EnterPopMgr.PopDic[EnterPopMgr.ShowIndex], false);
        }
    }
    private void OpenAnnouncement()
    {
        m_announcementPanel.gameObject.SetActive(true);
        // The text comes from the announcement row keyed by FunctionSwitch.VERSION, with & turned
        // into line breaks; ShowIndex then moves on to the next queued pop-up.
        m_announcementInfoT.text = announcement.Instance().getById(FunctionSwitch.VERSION, "Description").Replace("&", "\n");
        EnterPopMgr.ShowIndex++;
    }
    //打开设置界面
    public void OpenSettingPanel()
    {
        m_SettingPanel.gameObject.SetActive(true);
    }
    //打开设置界面
    public void backSettingPanel()
    {
        // Shared back handler for the help and about panels: it shows settings again and hides
        // both, whichever one was open.
        m_SettingPanel.gameObject.SetActive(true);
        m_HelpPanel.gameObject.SetActive(false);
        m_AboutPanel.gameObject.SetActive(false);
    }
    //关闭设置界面
    public void CloseSettingPanel()
    {
        m_SettingPanel.gameObject.SetActive(false);
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 1);
    }
    private void CloseAnnouncement()
    {
        m_announcementPanel.gameObject.SetActive(false);
        // Closing the announcement hands control back to EnterPopMgr through PopCount.
        EnterPopMgr.Instance.PopCount();
    }
    //响应兑换码按钮
    private void ResponseCdKey()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_SettingPanel.gameObject.SetActive(false);
        // The CD key board is instantiated from Resources on each press instead of being toggled
        // like the other panels.
        Object.Instantiate(Resources.Load("common/CdKeyBoard"));
    }
    //响应帮助按钮
    private void ResponseHelp()
    {
        // With FunctionSwitch.m_isDebug set, pressing Help also wipes all saved data before
        // opening the help panel.
        if (FunctionSwitch.m_isDebug)
        {
            #region Debug
            SaveManager.Instance.ClearAllData();
            #endregion
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        m_SettingPanel.gameObject.SetActive(false);
        m_HelpPanel.gameObject.SetActive(true);
    }
    //响应关于游戏按钮
    private void ResponseAboutGame()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_SettingPanel.gameObject.SetActive(false);
        m_AboutPanel.gameObject.SetActive(true);
    }

    public void OpenNewPlayerGiftPanel()
    {

    }
    public void OpenPanelInfo()
    {
        m_PanelInfo.gameObject.SetActive(true);
    }
    public void ClosePanelInfo()
    {
        m_PanelInfo.gameObject.SetActive(false);
    }
    public void OpenCharacterBuy()
    {
        m_CharacterBuy.gameObject.SetActive(true);
        // Starts at the last entry of the possession list. The list must not be empty, because an
        // empty list gives index -1 and the indexer throws.
        m_characterBuyPanel.m_curIndex = (HeroData.GetHeroPossessionList().Count-1);
        m_characterBuyPanel.m_curShowID = HeroData.GetHeroPossessionList()[m_characterBuyPanel.m_curIndex].Id;
        // The preview change is sent with false before the panel is filled, so
        // RefreshCharacterInfo reads the index and ID just set.
        vp_GlobalEvent<int,bool>.Send(EventName.CHANG_CHARACTER, m_characterBuyPanel.m_curShowID, false);
        m_characterBuyPanel.RefreshCharacterInfo();
    }
    public void CloseCharacterBuy()
    {
        m_CharacterBuy.gameObject.SetActive(false);
        // If the previewed hero differs from the saved role, the saved role is sent back with
        // true: saved role 3 and preview 5 sends 3, and equal IDs send nothing.
        if (SaveManager.Instance.LoadRole() != m_characterBuyPanel.m_curShowID)
        {
            vp_GlobalEvent<int, bool>.Send(EventName.CHANG_CHARACTER, SaveManager.Instance.LoadRole(),true);
        }
    }
    private void ResponseTestInfo()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TestInfo, true);
    }
}
