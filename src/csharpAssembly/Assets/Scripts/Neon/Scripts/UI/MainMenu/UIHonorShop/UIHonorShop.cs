/*
 * Runs the honor shop screen: two tab buttons set selectType to 1 for weapons or 2 for items, and
 * RefreshShop fills the grid with one UIHonorGoods card per goods of that type. Cards are created
 * from a prefab only when there are too few, hidden when there are too many and reused otherwise,
 * so each card must fully reset itself in Refesh. While enabled the screen redraws on player data
 * changes and handles the main menu back event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHonorShop : MonoBehaviour
{
    private GameObject honorGoodsPrefab;
    private List<UIHonorGoods> uiGoodsList;
    private List<HonorGoods> goodsList;
    private GridLayoutGroup grid;
    private Button btnShowWeapon;
    private Button btnShowItem;
    private Image selectWeaponImage;
    private Image selectItemImage;
    private int selectType;

    void Awake()
    {
        grid =  transform.Find("Stretch/Middile/ScrollRect/Grid").GetComponent<GridLayoutGroup>();
        honorGoodsPrefab = Resources.Load("common/UIHonorGoods") as GameObject;
        uiGoodsList = new List<UIHonorGoods>();
        btnShowWeapon = transform.Find("Stretch/Down/Grid/weaponButton").GetComponent<Button>();
        btnShowItem = transform.Find("Stretch/Down/Grid/itemButton").GetComponent<Button>();
        selectWeaponImage = transform.Find("Stretch/Down/Grid/weaponButton/selectImage").GetComponent<Image>();
        selectItemImage = transform.Find("Stretch/Down/Grid/itemButton/selectImage").GetComponent<Image>();
        btnShowWeapon.onClick.AddListener(ShowWeapon);
        btnShowItem.onClick.AddListener(ShowItem);
    }

    void ShowItem()
    {
        selectType = 2;
        RefreshShop();
    }

    void ShowWeapon()
    {
        selectType = 1;
        RefreshShop();
    }

    void OnEnable()
    {
        // Syncs buy counts first, then opens the item tab once if GlobalData.OpenHonorItem is set,
        // clearing the flag so the next opening falls back to weapons.
        HonorShopManager.Instance.SetGoodsBuyNum();
        if(GlobalData.OpenHonorItem)
        {
            ShowItem();
            GlobalData.OpenHonorItem = false;
        }
        else
        {
            ShowWeapon();
        }
            
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE,RefreshShop);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromShop);
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshShop);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromShop);
    }
    private void backFromShop()
    {
        DataReportManager.instance.ReportEnterReset();
        MainFunc.back();
    }

    void RefreshShop()
    {
        selectWeaponImage.gameObject.SetActive(selectType == 1);
        selectItemImage.gameObject.SetActive(selectType == 2);
        goodsList = HonorShopManager.Instance.GetGoddsList(selectType);
        HonorShopManager.Instance.SortList(selectType);
        // For 5 goods and 8 existing cards, cards 5 to 7 are hidden; for 10 goods and 8 cards, two
        // more are created.
        int needNum=goodsList.Count;
        int haveNum=uiGoodsList.Count;
        if (needNum > haveNum)
        {
            for (int i = haveNum; i < needNum; i++)
            {
                CreateOne();
            } 
        }
        else
        {
            for (int i = needNum; i < haveNum; i++)
            {
                uiGoodsList[i].gameObject.SetActive(false);
            }  
        }
        // Needed cards are activated and refreshed by index, so card i always shows goodsList[i].
        for (int i = 0; i < needNum; i++)
        {
            uiGoodsList[i].gameObject.SetActive(true);
            uiGoodsList[i].Refesh(goodsList[i]);
        }
    }


    /// <summary>
    /// Resets position and scale after parenting, since SetParent keeps world placement by default;
    /// cards are appended, so list indices follow creation order.
    /// </summary>
    void CreateOne()
    {
        GameObject item = Instantiate(honorGoodsPrefab) as GameObject;
        item.transform.SetParent(grid.transform);
        (item.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        item.transform.localScale = Vector3.one;
        UIHonorGoods uiItem=item.GetComponent<UIHonorGoods>();
        uiGoodsList.Add(uiItem);
    }
}
