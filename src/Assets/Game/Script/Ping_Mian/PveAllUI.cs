/*
 * Drives a mode-selection panel with gold, endless and battle buttons. Each time the panel is
 * enabled, it wires the button listeners and the back-to-main event and re-evaluates which buttons
 * are unlocked; disabling it unwires them. A click passes a 0.3 second debounce and then a chain
 * of gates: without a UID it requests one from the server, without a network nickname it opens the
 * nickname popup, and only otherwise does it enter the mode. A successful UID response stores the
 * id, grants starting items and uploads statistics, with the nickname check as the follow-up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using ProtoBuf;

public class PveAllUI : MonoBehaviour
{
	
	private Button m_infiniteButton;
    private GameObject m_infiniteMask;
    private Button m_PUNGButton;
    private GameObject m_PUNGMask;
    private Button m_GoldButton;
    private GameObject m_GoldMask;
	private bool m_click;
    
    /// <summary>
    /// Buttons are found by panel path: firstButton is gold, secondButton is endless and
    /// thirdButton is battle. Each button's Mask child overlays it while it is locked.
    /// </summary>
    void Awake()
	{
        m_infiniteButton = this.transform.Find("ModeSelectionPanel/secondButton").GetComponent<Button>();
        m_PUNGButton = this.transform.Find("ModeSelectionPanel/thirdButton").GetComponent<Button>();
        m_GoldButton = this.transform.Find("ModeSelectionPanel/firstButton").GetComponent<Button>();

        m_infiniteMask = this.transform.Find("ModeSelectionPanel/secondButton/Mask").gameObject;
        m_PUNGMask = this.transform.Find("ModeSelectionPanel/thirdButton/Mask").gameObject;
        m_GoldMask = this.transform.Find("ModeSelectionPanel/firstButton/Mask").gameObject;
	}
	
	/// <summary>
	/// Listeners are added on every enable. Because OnDisable removes them, repeated enables do not
	/// stack copies. m_click is cleared in case the panel was hidden during a debounce.
	/// </summary>
	void OnEnable()
	{
		RegisterAllMessages();
		m_click = false;

        UnlockGold();
        UnlockInfinite();
        UnlockPUNG();
	}

	void OnDisable()
	{
		UnregisterAllMessages();
	}

	void RegisterAllMessages()
	{
        // 返回
        vp_TargetEvent.Register(this.transform, EventName.MAINMENUBACK, OnBackMain);
		m_infiniteButton.onClick.AddListener(GotoinfiniteMode);
		m_PUNGButton.onClick.AddListener(GotoPUNGMode);
		m_GoldButton.onClick.AddListener(GotoGoldMode);
	}
	
	void UnregisterAllMessages()
	{
        vp_TargetEvent.Unregister(this.transform, EventName.MAINMENUBACK,OnBackMain);
		m_infiniteButton.onClick.RemoveAllListeners();
		m_PUNGButton.onClick.RemoveAllListeners();
		m_GoldButton.onClick.RemoveAllListeners();
	}
	
	void OnBackMain()
	{
        this.gameObject.SetActive( false );
        MainFunc.back();
	}

	public void GotoinfiniteMode()
	{
		// The flag blocks repeated taps. The timer clears it after 0.3 s even when the click then
		// returns early, so a blocked mode can be tapped again later.
		if (m_click)
		{
			return;
		}

		m_click = true;
		TimerUtil.In( 0.3f , delegate()
		{
			m_click = false;
		} );

		// Only the endless mode also checks ModeGroup[2]; a LockState of -1 ends the click without
		// feedback.
		if ( SaveManager.Instance.ModeGroup[ 2 ].LockState ==  -1)
		{
			return;
		}

		// After GetUid the click does nothing more; the player taps again once the UID response
		// has been handled.
		if (SaveManager.Instance.GetUID() == 0)
		{
			GetUid();
		}
		else if (string.IsNullOrEmpty( SaveManager.Instance.GetPlayerNetName() ))
		{
			PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_NikeName  ,true );
		}
		else
		{
            AudioMusicManager.PlayEffectByID("UI_button");
			MainFunc.GotoMode( EN_MODETYPE.E_Infinite );
			vp_GlobalEvent<int>.Send( EventName.CHANGEBUTTONTOBACK , 0 );
			 // The push point carries the unlock level of ModeGroup[1], not of the endless group.
			 PushManager.Instance.PushPoint("endnessPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
		}
	}
	
	public void GotoPUNGMode()
	{
		if (m_click)
		{
			return;
		}
		
		m_click = true;
		TimerUtil.In( 0.3f , delegate()
		              {
			m_click = false;
		} );

		if ( SaveManager.Instance.GetUID() == 0)
		{
			GetUid();
		}
		else if (string.IsNullOrEmpty( SaveManager.Instance.GetPlayerNetName() ))
		{
			PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_NikeName  ,true );
		}
		else
		{
            AudioMusicManager.PlayEffectByID("UI_button");
			MainFunc.GotoMode( EN_MODETYPE.E_Pung );
			vp_GlobalEvent<int>.Send( EventName.CHANGEBUTTONTOBACK , 0 );
            vp_GlobalEvent.Send(EventName.CHANGEPUBGBG);
		}
	}
	
	void GotoGoldMode()
	{
		if (m_click)
		{
			return;
		}
		
		m_click = true;
		TimerUtil.In( 0.3f , delegate()
		              {
			m_click = false;
		} );

		if (SaveManager.Instance.GetUID() == 0)
		{
			GetUid();
		}
		else if (string.IsNullOrEmpty( SaveManager.Instance.GetPlayerNetName() ))
		{
			PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_NikeName  ,true );
		}
		else
		{
            AudioMusicManager.PlayEffectByID("UI_button");
			MainFunc.GotoMode( EN_MODETYPE.E_Golden1 );
			vp_GlobalEvent<int>.Send( EventName.CHANGEBUTTONTOBACK , 0 );
		}
	}

	/// <summary>
    /// 解锁黄金模式
    /// </summary>
    void UnlockGold()
    {
        // On Android, in the Windows editor and in any debug build the button is always open.
        // Elsewhere it opens once level 10 of ModeGroup[1] is unlocked. The mask and the button's
        // enabled flag are always set as a pair. UnlockInfinite and UnlockPUNG follow the same
        // pattern with levels 15 and 20.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Debug.isDebugBuild)
        {
            m_GoldMask.SetActive(false);
            m_GoldButton.enabled = true;
        }
        else
        {
            // 关卡达到
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
            {
                m_GoldMask.SetActive(false);
                m_GoldButton.enabled = true;
            }
            else
            {
                m_GoldMask.SetActive(true);
                m_GoldButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// 解锁无限模式
    /// </summary>
    void UnlockInfinite()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Debug.isDebugBuild)
        {
            m_infiniteMask.SetActive(false);
            m_infiniteButton.enabled = true;
        }
        else
        {
            // 关卡达到

            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(15))
            {
                m_infiniteMask.SetActive(false);
                m_infiniteButton.enabled = true;
            }
            else
            {
                m_infiniteMask.SetActive(true);
                m_infiniteButton.enabled = false;
            }
        }
    }

    void UnlockPUNG()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Debug.isDebugBuild)
        {
            m_PUNGMask.SetActive(false);
            m_PUNGButton.enabled = true;
        }
        else
        {
            // 关卡达到

            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(20))
            {
                m_PUNGMask.SetActive(false);
                m_PUNGButton.enabled = true;
            }
            else
            {
                m_PUNGMask.SetActive(true);
                m_PUNGButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// 吃鸡玩法
    /// </summary>
    void UnlockPUNGOLD()
    {

        // Time-based unlock. When the stored flag allows it, the method stamps now plus 24 hours
        // as text and sets the flag to 1. Outside the always-open platforms, the button opens once
        // that stored time has passed, meaning the remaining span is zero or negative.
        DateTime currentData = DateTime.Now;

        if (SaveManager.Instance.GetPUNGBattleCountTimeBool())
        {
            DateTime endNessData = currentData.AddHours(24f);

            SaveManager.Instance.SavePUNGBattleCountTime(endNessData.ToString());
            SaveManager.Instance.SavePUNGBattleCountTimeBool(1);
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Debug.isDebugBuild)
        {
            m_PUNGMask.SetActive(false);
            m_PUNGButton.enabled = true;
        }
        else
        {
            // 关卡达到
            TimeSpan timespan = SaveManager.Instance.GetPUNGBattleCountTime() - currentData;
            if (timespan.TotalMilliseconds <= 0f)
            {
                m_PUNGMask.SetActive(false);
                m_PUNGButton.enabled = true;
            }
            else
            {
                m_PUNGMask.SetActive(true);
                m_PUNGButton.enabled = false;
            }
        }
    }

    /// <summary>
    /// 获取uid
    /// </summary>
    private void GetUid()
    {
        UInt32 cmd = 100000;

        pvp.GetUidReq req = new pvp.GetUidReq(); 

        // The response bytes are passed on to ShowUid along with the command value.
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, (x, contents) =>
        {
            ShowUid(x, contents);
        
        });
    }

    private void ShowUid(UInt32 cmd, Byte[] content)
    {
       
        pvp.GetUidRes rsp = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);
     
        // Status 0 is success. A null response is reported as -2 so that the error popup still
        // gets a code.
        if (rsp != null && rsp.status == 0)
        {
            // The UID is written directly to PlayerPrefs under the key "UID".
            PlayerPrefs.SetInt("UID", rsp.uid);
            NetWorkUtil.Log(string.Empty + rsp.uid);
            
            /// 赠送一定数量的向日葵成就点和道具
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum( 8012 , 2 );
            ///产生uid之后上传依次统计信息
            CommitStatistics();
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void CommitStatistics()
    {
        // RegisterName is passed to UploadStatistics as its callback, so the nickname check can
        // follow a new UID.
        NetUtil.Instance.UploadStatistics( RegisterName );
    }
    
    /// <summary>
    /// 注册昵称
    /// </summary>
    void RegisterName()
    {
        // Opens the nickname popup only when no network name is stored yet.
        if (string.IsNullOrEmpty( SaveManager.Instance.GetPlayerNetName() ))
        {
            PopUiManager.GetInstance().ShowPopUI( PopUiManager.EN_PopType.e_NikeName , true );
        }
    }

}
