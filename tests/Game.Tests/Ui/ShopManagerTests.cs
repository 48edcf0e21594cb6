using UnityEngine;
using Xunit;

// The shop screen: after a payment, while the recharge lottery runs and asks for a phone number (mobile phone mark 1)
// that the player has not given yet, it opens the phone board and asks for the lottery's upload (9).
public class ShopManagerTests
{
    [Fact]
    public void PaymentDuringThePhoneLotteryAsksForThePhone()
    {
        EngineLoop.Reset();
        var type = PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw;
        var controls = PopGiftManager.Internals.ActiveControls;
        bool control = controls.m_IsActiveControl;
        bool phone = GlobalData.PhoneActive;
        controls.Active_info_Dic[type] = new PopGiftManager.ActiveControl.ActiveControlInfo { m_active_type = (int)type, m_state = 1 };
        controls.m_IsActiveControl = true;
        int asked = 0;
        vp_GlobalCallback<PopGiftManager.ActiveType, int> onUpload = (t, arg) => asked += t == type && arg == 9 ? 1 : 100;
        vp_GlobalEvent<PopGiftManager.ActiveType, int>.Register(EventName.PHONE_UPLOAD_ACTIVEM, onUpload);
        try
        {
            GlobalData.PhoneActive = false;
            SaveManager.Instance.SaveActiveMobilephoneID(type, 1);
            new GameObject("ShopMenu").AddComponent<ShopManager>();
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_VIPPre, EN_PAYSTATE.Success);
            Assert.Equal(1, asked);

            GlobalData.PhoneActive = true;
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_VIPPre, EN_PAYSTATE.Success);
            GlobalData.PhoneActive = false;
            SaveManager.Instance.SaveActiveMobilephoneID(type, 2);
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.EN_KindType.e_VIPPre, EN_PAYSTATE.Success);
            Assert.Equal(1, asked);
        }
        finally
        {
            vp_GlobalEvent<PopGiftManager.ActiveType, int>.Unregister(EventName.PHONE_UPLOAD_ACTIVEM, onUpload);
            controls.Active_info_Dic.Remove(type);
            controls.m_IsActiveControl = control;
            GlobalData.PhoneActive = phone;
        }
    }
}
