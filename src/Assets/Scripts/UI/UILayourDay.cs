/*
 * A shortcut panel with four entries: PvP, the weapon shop, the turn screen and the diamond shop.
 * Each entry has a normal Button and a Select button, and Awake wires both to the same handler, so
 * either one navigates. Each handler opens its target and then hides this panel. The PvP handler
 * is the exception when PvP is still locked: it shows a notice and leaves the panel open. The turn
 * canvas is created on first use and kept in MainFunc.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILayourDay : MonoBehaviour {
    private Button btnGotoPvP;
    private Button btnGotoPvP_Down;
    private Button btnGotoShopGun;
    private Button btnGotoShopGun_Down;
    private Button btnGotoTurn;
    private Button btnGotoTurn_Down;
    private Button btnGotoShopDimaond;//钻石
    private Button btnGotoShopDimaond_Down;//钻石
    private GameObject btnGotoShopDiamondGo;//钻石

    void Awake()
    {
        // The paths are fixed; a missing child makes Awake throw before any listener is attached.
        btnGotoPvP = transform.Find("Root/Background/ScrollRect/Grid/GotoPvP/Button").GetComponent<Button>();
        btnGotoShopGun = transform.Find("Root/Background/ScrollRect/Grid/GotoShopGun/Button").GetComponent<Button>();
        btnGotoTurn = transform.Find("Root/Background/ScrollRect/Grid/GotoTurn/Button").GetComponent<Button>();
        btnGotoShopDimaond = transform.Find("Root/Background/ScrollRect/Grid/GotoShopDiamond/Button").GetComponent<Button>();
        btnGotoPvP_Down = transform.Find("Root/Background/ScrollRect/Grid/GotoPvP/Select").GetComponent<Button>();
        btnGotoShopGun_Down = transform.Find("Root/Background/ScrollRect/Grid/GotoShopGun/Select").GetComponent<Button>();
        btnGotoTurn_Down = transform.Find("Root/Background/ScrollRect/Grid/GotoTurn/Select").GetComponent<Button>();
        btnGotoShopDimaond_Down = transform.Find("Root/Background/ScrollRect/Grid/GotoShopDiamond/Select").GetComponent<Button>();
        btnGotoShopDiamondGo = transform.Find("Root/Background/ScrollRect/Grid/GotoShopDiamond").gameObject;
        btnGotoPvP.onClick.AddListener(GotoPvP);
        btnGotoPvP_Down.onClick.AddListener(GotoPvP);
        btnGotoShopGun.onClick.AddListener(GotoShopGun);
        btnGotoShopGun_Down.onClick.AddListener(GotoShopGun);
        btnGotoTurn.onClick.AddListener(GotoTurn);
        btnGotoTurn_Down.onClick.AddListener(GotoTurn);
        btnGotoShopDimaond.onClick.AddListener(GotoShopDiamond);
        btnGotoShopDimaond_Down.onClick.AddListener(GotoShopDiamond);
    }
    void GotoPvP()
    {
        // PvP is gated on level 25 of ModeGroup[1] being unlocked. Otherwise a dialog gives the
        // unlock condition and the panel stays visible.
        if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
        {
            MainFunc.GotoPVP(true);
            gameObject.SetActive(false);
        }
        else
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第五章解锁");
    }
    void GotoShopGun()
    {
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
        gameObject.SetActive(false);
    }
    void GotoTurn()
    {
        // The turn canvas is created once and cached in MainFunc.TurnCanvas, so later visits reuse
        // the same instance.
        if (MainFunc.TurnCanvas == null)
        {
            MainFunc.TurnCanvas = MainSceneControl.Instance.InstantiateTurn();
        }
        MainFunc.TurnCanvas.SetActive(true);
        gameObject.SetActive(false);
    }
    void GotoShopDiamond()
    {
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodDiamond);
        gameObject.SetActive(false);
    }
}
