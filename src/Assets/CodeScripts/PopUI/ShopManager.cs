using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
#if UNITY_ANDROID
using UNBridgeLib.LitJson;
#elif UNITY_IPHONE
using LitJson;
#endif


public class ShopManager : MonoBehaviour
{
    public struct GoodInfor
    {
        public int goodId;
        public GameDefine.EN_GoodType goodType;
        public string goodName;
        public string goodDescribe;
        public string goodIcon;
        public int goodDiscount;
        public bool goodHaveNum;
        public int goodLv;
        public int starLv;
        public BuyManager.EN_KindType kindsId;
        public string typeName;//展示的名字
        public string maxFire;
        public string price;//购买价格
        public int goodTag;//外显的现实物品标签，比如new，t6，hot，sale等等 int类型的值
        public string dataID;//武器配表的ID
        public bool nosell;//若为真则是无法购买的
        public string goodBgName;
        public string Description;
    }

    private GoodInfor m_goodInfo;

    void Awake()
    {

    }

    void Start()
    {

    }

    void OnEnable()
    {
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromShop);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, ActProcess);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromShop);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, ActProcess);
    }

    void backFromShop()
    {
        MainFunc.back();
    }

    void OnDestroy()
    {
    }

    void ActProcess(BuyManager.EN_KindType kin, EN_PAYSTATE pay)
    {
        if (PopGiftManager.Internals.IsActiveShow(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw) &&
            PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw).GetMobilephones() == 1 && !GlobalData.PhoneActive)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard,true);
            vp_GlobalEvent<PopGiftManager.ActiveType, int>.Send(EventName.PHONE_UPLOAD_ACTIVEM, PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw, 9);
        }
    }
}
