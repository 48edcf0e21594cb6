/*
 * Lists every owned gun as a UIGunItem cloned from a hidden template in the grid. The list is
 * rebuilt on each enable. While enabled, each PLAYERDATACHANGE event re-marks which item matches
 * the gun equipped in its weapon-type slot. Clicking an item opens a weapon info canvas, created
 * on first use and reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGunWindow : MonoBehaviour
{
    private GameObject itemPrefab;
    private GridLayoutGroup grid;
    private UIGunItem curGunItem;
    private WeaponCanvasUI infoUI;

    private List<UIGunItem> gunItemList = new List<UIGunItem>();

    private void Awake()
    {
        itemPrefab = transform.Find("ScrollRect/Grid/UIGunItem").gameObject;
        grid = transform.Find("ScrollRect/Grid").GetComponent<GridLayoutGroup>();

        // The template stays inactive so it is not shown as a real entry; CreateItem activates
        // each clone.
        itemPrefab.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        UIGunItem item;
        // Items from the previous showing are destroyed at once so the grid holds only the fresh
        // set.
        while (gunItemList.Count > 0)
        {
            item = gunItemList[0];
            DestroyImmediate(item.gameObject);
            gunItemList.RemoveAt(0);
        }

        int count = GunDataManager.Instance.GetTotalGun();
        List<GunData> gunDataList = GunDataManager.Instance.GetTotalGunData();
        // Loops to GetTotalGun's count while indexing the GetTotalGunData list, so that list must
        // hold at least that many entries.
        for (int i = 0; i < count; i++)
        {
            CreateItem(gunDataList[i]);
        }

        Refresh();
        // Registered after the first Refresh and unregistered in OnDisable, so updates arrive only
        // while the window is visible.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Refresh);
    }

    private void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Refresh);
    }

    private void CreateItem(GunData data)
    {
        GameObject go = Instantiate(itemPrefab) as GameObject;
        go.transform.SetParent(grid.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        UIGunItem item = go.GetComponent<UIGunItem>();
        item.Refresh(data);
        gunItemList.Add(item);

        // The info canvas is created once by MainSceneControl and kept in infoUI. Later clicks
        // reuse it and hide MainFunc.m_itemMenu.
        item.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (infoUI == null)
            {
                infoUI = MainSceneControl.Instance.InstantiateWeapon().GetComponent<WeaponCanvasUI>();
            }
            infoUI.gameObject.SetActive(true);
            infoUI.SetUiData(item.Data);
            MainFunc.m_itemMenu.SetActive(false);
        });
    }

    private void Refresh()
    {
        int count = gunItemList.Count;
        for (int i = 0; i < count; i++)
        {
            CheckEquipWeapon(gunItemList[i]);
        }
    }

    private void CheckEquipWeapon(UIGunItem gunItem)
    {
        // Equipped slots are indexed by WeaponType minus one, so type 1 checks slot 0. An item
        // counts as dressed only when its UniqueID matches that slot's.
        if (PlayerDataManager.GetInstance().P_weaponData[gunItem.Data.WeaponType - 1].m_UniqueID == gunItem.Data.UniqueID)
        {
            gunItem.Dressed();
        }
        else
        {
            gunItem.Unsnatch();
        }
    }
}
