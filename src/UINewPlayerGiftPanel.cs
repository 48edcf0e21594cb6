/*
 * Offers weapon 1103 as a gift. Awake finds child controls by path and wires their clicks.
 * OnEnable and Get pick the visible buttons and owned view from the owned count and player level.
 * Close hides the panel.
 */
using UnityEngine;

/// <summary>
/// 限时-新手专属礼包面板
/// </summary>
public class UINewPlayerGiftPanel : MonoBehaviour {

    /// <summary>
    /// 礼包Button
    /// </summary>
    private UnityEngine.UI.Button btnGet;
    /// <summary>
    /// 未解锁Button
    /// </summary>
    private UnityEngine.UI.Button btnWait;
    /// <summary>
    /// 关闭页面Button
    /// </summary>
    private UnityEngine.UI.Button btnPanelClose;
    /// <summary>
    /// 已拥有页面
    /// </summary>
    private GameObject GoIsHave;
    /// <summary>
    /// 已拥有关闭button
    /// </summary>
    private UnityEngine.UI.Button btnIsHaveClose;

    void Awake()
    {
        // The Find paths must match the child hierarchy; a missing child makes GetComponent throw
        // here.
        btnGet = transform.Find("GetButton").GetComponent<UnityEngine.UI.Button>();
        btnWait = transform.Find("WaitButton").GetComponent<UnityEngine.UI.Button>();
        btnPanelClose = transform.Find("CloseButton").GetComponent<UnityEngine.UI.Button>();
        btnIsHaveClose = transform.Find("IsHave/CloseButton").GetComponent<UnityEngine.UI.Button>();
        GoIsHave = transform.Find("IsHave").gameObject;
        btnPanelClose.onClick.AddListener(Close);
        btnGet.onClick.AddListener(Get);
        btnIsHaveClose.onClick.AddListener(Close);

    }

    void OnEnable()
    {
        // Any positive count for 1103 counts as already owned.
        int rifleNum = GunDataManager.Instance.GetSameGun(1103);
        GoIsHave.SetActive(rifleNum > 0);
        // Level 12 with count 0 shows the button; count 1 or level 11 hides it. The wait button
        // ignores ownership.
        btnGet.gameObject.SetActive( PlayerDataManager.GetInstance().GetPlayerLevel() >= 12 && !(rifleNum > 0));
        btnWait.gameObject.SetActive(PlayerDataManager.GetInstance().GetPlayerLevel() < 12 );
    }

    private void Get()
    {
        // No level or ownership check is made here; only the button's visibility gates this call.
        WeaponDataManager.instance.weaponUnLock(1103);
        PushManager.PushWeaponTip(new int[] { 1103 }, EN_WEAPONTIPTYPE.e_GetSuccess);
        // Ownership is re-read after unlocking, so the owned view replaces the get button.
        int rifleNum = GunDataManager.Instance.GetSameGun(1103);
        GoIsHave.SetActive(rifleNum > 0);
        btnGet.gameObject.SetActive(PlayerDataManager.GetInstance().GetPlayerLevel() >= 12 && !(rifleNum > 0));
        btnWait.gameObject.SetActive(PlayerDataManager.GetInstance().GetPlayerLevel() < 12);
    }

    private void Close()
    {
        // The panel is hidden rather than destroyed, so reopening runs OnEnable and refreshes the
        // state.
        this.gameObject.SetActive(false);
    }
}
