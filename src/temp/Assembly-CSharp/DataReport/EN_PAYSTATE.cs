//SDK付费结果（SdkManager 用 EventName.SDKPAYHANDLE 发出），各界面写法不同的“成功”都是 e_success
public enum EN_PAYSTATE
{
    e_success = 0,
    e_failed = 1,
    SUCCESS = e_success,
    Success = e_success,
    success = e_success,
    Successfully = e_success,
    Sucessed = e_success,
    PAY_SUCESSED = e_success,
    PAYSTATE_SUCCESS = e_success,
    EN_PAYSTATE_SUCCESS = e_success,
    EN_PAYSUCCESS = e_success,
    BUY_SUCCEESS = e_success,
    EN_BUY = e_success,
    OK = e_success,
    PS_FINISH = e_success,
}
