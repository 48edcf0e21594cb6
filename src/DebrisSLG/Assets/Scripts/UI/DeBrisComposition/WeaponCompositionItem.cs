/*
 * Drives one row of the debris list. RefreshData stores a Debris record and fills the name, the
 * progress text, the star text, the icon and the ownership badges. The sell button raises a global
 * sell event. The compose button asks the server to use the debris, and a successful reply unlocks
 * the weapon, opens the success board and broadcasts a player data change. Debris is the plain
 * record the row displays.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;
public class WeaponCompositionItem : MonoBehaviour
{
    private Text m_name;
    private Text m_progress;
    private Text m_quality;
    private Image m_icon;
    private GameObject m_insufficient;
    private GameObject m_congzu;
    private GameObject selectGo;
    private GameObject noCpsGo;

    private Button cpsButton;
    private Button sellButton;
   
    private GameObject m_have;


    
    public Debris curData; 

	/// <summary>
	/// The selection highlight starts hidden; SelectItem and CacelSelect only toggle it when its
	/// state would actually change.
	/// </summary>
	void Awake ()
	{
        m_name = transform.Find("Name").GetComponent<Text>();
        m_progress = transform.Find("Progress").GetComponent<Text>();
        m_quality = transform.Find("Quality").GetComponent<Text>(); 
        m_icon = transform.Find("ItemBG/ItemImage").GetComponent<Image>();
        m_congzu = transform.Find("Congzu").gameObject;
        m_insufficient = transform.Find("Insufficient").gameObject;
        selectGo = transform.Find("select").gameObject;
        noCpsGo = transform.Find("noCPS").gameObject;
        selectGo.SetActive(false);
        cpsButton = transform.Find("CPSButton").GetComponent<Button>();
        sellButton = transform.Find("SellButton").GetComponent<Button>();
        m_have  = transform.Find("have").gameObject;
	}

    /// <summary>
    /// Listeners are added on every enable and all removed on disable, so toggling the row does not
    /// stack duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        cpsButton.onClick.AddListener(Composition);
        sellButton.onClick.AddListener(Sell);
    }

    void OnDisable()
    {
        sellButton.onClick.RemoveAllListeners();
        cpsButton.onClick.RemoveAllListeners();
        
    }

    public void SelectItem()
    {
        if (!selectGo.activeInHierarchy)
        {
            selectGo.SetActive(true);
        }
        
    }

    public void CacelSelect()
    {
        if (selectGo.activeInHierarchy)
        {
            selectGo.SetActive(false);
        }
    }

    private void Sell()
    {
        // Sends the full held count, so one press sells every piece of this debris.
        vp_GlobalEvent<ObscuredInt, int>.Send(EventName.WEAPONCOMPOSITION_SELL, curData.id, (int)curData.num);
    }

    private void OnSell(GlobalData.NetStatus NetStatus)
    {
        // On success it broadcasts the data change and then re-fetches player state; otherwise the
        // status code goes to the network error popup.
        if (NetStatus == GlobalData.NetStatus.Successful)
        {
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            GetPlayerInfo();
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError((int)NetStatus);
        }
    }

    private void GetPlayerInfo()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerInfo);
    }
    /// <summary>
    /// 获取玩家信息
    /// </summary>
    private void OnGetPlayerInfo(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes res = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);
        // Status 0 updates the plunder limit from rob_max. A null response is reported as error
        // -2, while a non-null response with another status does nothing here.
        if (null != res)
        {
            if (res.status == 0)
            {
                BaseManager.Instance.PlunderNumber = (ObscuredInt)res.player.rob_max;
            }
        }
        else
        {
            int status = (res == null) ? -2 : res.status;
            PopUiManager.GetInstance().ShowNetError(status);
        }
    }

    public void RefreshData(Debris _data)
    {
        curData = _data;
        // The text fields are filled even on an inactive row; icon, colour and badges are only set
        // while the row is active in the hierarchy.
        m_name.text = GunDebris.Instance().getById(curData.id.ToString(), "name");
        m_progress.text = curData.num + "/" + curData.compound_num;
        m_quality.text = GunDebris.Instance().getById(curData.id.ToString(), "star");

        // compound_id is the weapon this debris builds, used below to check whether the player
        // already owns it.
        int compound_id = GunDebris.Instance().getIntById(curData.id.ToString(), "compound_id");
        if (null != gameObject && !gameObject.activeInHierarchy)
        {
            return;
        }
        m_icon.sprite = IconManager.Instance.GetSpriteByImgName(GunDebris.Instance().getById(curData.id.ToString(), "pic"));
        m_icon.SetNativeSize();
        // Red while short and green once enough, for example 3/10 shows red and 10/10 shows green.
        if (curData.num < curData.compound_num)
        {
            m_progress.color = new Color(255f, 0f, 0f);
        }
        else
        {
            m_progress.color = new Color(30 / 255f, 255 / 255f, 0 / 255f);
        }

        // Not owned yet: show the compose button and either the insufficient badge or the enough
        // badge. Owned: show "have" and hide the compose button and both badges.
        if (GunDataManager.Instance.GetSameGun(compound_id) < 1)
        {
            m_have.SetActive(false);
            cpsButton.gameObject.SetActive(true);
            m_insufficient.SetActive(curData.num < curData.compound_num);
            m_congzu.gameObject.SetActive(curData.num >= curData.compound_num);
        }
        else
        {
            m_have.SetActive(true);
            cpsButton.gameObject.SetActive(false);
            m_insufficient.SetActive(false);
            m_congzu.SetActive(false);
        }
        
    }

    //私有函数
    /// <summary>
    /// 联网合成枪械碎片
    /// </summary>
    private void Composition()
    {
        // Sends the debris ID, 1 and the current held count.
        PvpNetManager.Instance.UseDebris(OnComposition, (int)curData.id, 1, (int)curData.num);
    }


    /// <summary>
    /// 联网合成枪械碎片回调
    /// </summary>
    /// <param name="NetStatus"></param>
    private void OnComposition(GlobalData.NetStatus NetStatus)
    {
        // The local count is checked before NetStatus, so a short row shows the tip popup whatever
        // the server replied.
        if (curData.num < curData.compound_num)
        {
            GameObject tip = PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_UITip,false);
            tip.transform.Find("Root").GetComponent<UItip>().UpDateUI(curData);
            return;
        }
        else
        {
            if (NetStatus == GlobalData.NetStatus.Successful)
            {
                //刷新本地武器列表
                ObscuredInt weaponid = (ObscuredInt)pvp_gun_debris.Instance().getIntById(curData.id.ToString(), "compound_id");
                WeaponDataManager.instance.weaponUnLock(weaponid);
                //合成提示
                string material = wpnConfig.Instance().getById(weaponid.ToString(), "wpn_name");
                ShowSuccess((int)weaponid);
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            }
            else
            {
                PopUiManager.GetInstance().ShowNetError((int)NetStatus);
            }
        }
    }

    private void ShowSuccess(int weaponID)
    {
        // Loads the board prefab from Resources and resets its scale before UpdateUI fills it.
        GameObject board = (UnityEngine.Object.Instantiate(Resources.Load("common/CompositionSuccessBoard"))) as GameObject;
        board.transform.localScale = Vector3.one;
        UICompositionSuccess itemtemp = board.GetComponent<UICompositionSuccess>();
        itemtemp.UpdateUI(weaponID);
    }

}
/// <summary>
/// compound_num defaults to 9999, so a record never given a value counts as short for any count
/// below 9999, which is also save's upper clamp.
/// </summary>
public class Debris
{
    public ObscuredInt id = -1;		        //武器碎片ID
    public ObscuredInt num = -1;		        //数量
    public ObscuredInt price = -1;		    //出售售价
    public ObscuredInt compound_num = 9999;  //合成数量
}
