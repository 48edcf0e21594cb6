/*
 * Reputation shop panel. On enable it shows the player's reputation and rebuilds the goods grid
 * from CreditGoodsMgr, and it repeats this whenever PLAYERDATACHANGE fires. Rows are UICreditGoods
 * clones of a hidden template inside the grid, pooled across refreshes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class UICreditShop : MonoBehaviour {
    private Button m_clostbtn;
    private GameObject m_RectNode;
    private GameObject m_GoodItemPrefab;
    private GameObject m_CreditUI;
    private Vector3 m_OriginPos;

    private List<UICreditGoods> uiGoodsList;
    private List<HonorGoods> goodsList;
    private Text m_Credit;

    private void Awake()
    {
        m_CreditUI = transform.parent.gameObject;
        m_clostbtn = transform.Find("HonorToggle/CloseBtn").GetComponent<Button>();
        m_RectNode = transform.Find("Stretch/Middile/ScrollRect/Grid").gameObject;
        m_GoodItemPrefab = transform.Find("Stretch/Middile/ScrollRect/Grid/UIHonorGoods").gameObject;
        m_Credit = transform.Find("Stretch/Down/Text").GetComponent<Text>();

        // The template stays hidden and is only ever cloned by CreateOne.
        m_GoodItemPrefab.SetActive(false);
        uiGoodsList = new List<UICreditGoods>();
        goodsList = new List<HonorGoods>();
    }

    Vector3 m_origin;
    void Start()
    {
        m_origin = m_RectNode.transform.position;
    }

    private void OnEnable()
    {
        FreshUserData();
        // The close listener and the event subscription are added on each enable and removed in
        // OnDisable, so reopening the panel does not stack handlers.
        m_clostbtn.onClick.AddListener(() => {
            m_CreditUI.SetActive(false);
        });

        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, FreshUserData);
    }

    private void OnDisable()
    {
        m_clostbtn.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, FreshUserData);
    }
    
    private void FreshData()
    {
        CreditGoodsMgr.Instance.GetData();
        goodsList = CreditGoodsMgr.Instance.GetAllList();

        int listNum = goodsList.Count;
        int uiNum = uiGoodsList.Count;

        // Grows or shrinks the pool to the goods count. With 5 goods and 3 rows, 2 rows are
        // created; with 2 goods and 3 rows, the third row is hidden and kept for later reuse.
        if (listNum > uiNum)
        {
            for (int i = uiNum; i < listNum; i++)
            {
                CreateOne();
            }
        }
        else if(listNum != uiNum)
        {
            for(int i = listNum; i < uiNum; i++)
            {
                uiGoodsList[i].gameObject.SetActive(false);
            }
        }

        // Clones start inactive because the template is inactive, so every row in use is activated
        // here before Refesh fills it.
        for(int i = 0; i < listNum; i++)
        {
            uiGoodsList[i].gameObject.SetActive(true);
            uiGoodsList[i].Refesh(goodsList[i]);
        }  

    }

    private UICreditGoods CreateOne()
    {
        GameObject cloneObject = Instantiate(m_GoodItemPrefab) as GameObject;
        // After reparenting under the grid, position and scale are reset so the layout places the
        // clone from a neutral transform.
        cloneObject.transform.SetParent(m_RectNode.transform);
        (cloneObject.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        cloneObject.transform.localScale = Vector3.one;
        UICreditGoods goods = cloneObject.GetComponent<UICreditGoods>();
        uiGoodsList.Add(goods);
        return goods;
    }
    
    void FreshUserData()
    {
        m_Credit.text = CreditGoodsMgr.Instance.GetCreditNum().ToString();
        FreshData();
    }
}
