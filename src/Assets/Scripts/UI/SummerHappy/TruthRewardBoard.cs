/*
 * Shows a won physical prize. mReset fills the title, picture and name from a GetTruthRewardInfo
 * and keeps its activity type and phone channel. Pressing confirm opens the phone board popup,
 * broadcasts PHONE_UPLOAD_ACTIVEM with that type and channel, and destroys the board, so mReset
 * must run before the button is pressed.
 */
using UnityEngine;
using pvp;
using UnityEngine.UI;

public class TruthRewardBoard : MonoBehaviour
{
    private Transform _transform;
    private Button m_tconfirmBB;
    private Image m_truthImageI;
    private Text m_truthtitleTextT;
    private Text m_turthImgaeNameT;

    private GameDefine.PHONE_CHANNEL channel;
    private PopGiftManager.ActiveType actType;

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }
    void OnEnable()
    { 
    }
    void OnDisable()
    {
    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    void init()
    {
        _transform = transform;

        m_tconfirmBB = _transform.Find("curUi/panelBg/shopSuccess/TconfirmB").GetComponent(typeof(Button)) as Button;
        m_truthImageI = _transform.Find("curUi/panelBg/shopSuccess/TruthImage").GetComponent(typeof(Image)) as Image;
        m_truthtitleTextT = _transform.Find("curUi/panelBg/shopSuccess/TruthtitleText").GetComponent(typeof(Text)) as Text;
        m_turthImgaeNameT = _transform.Find("curUi/panelBg/shopSuccess/TurthImgaeName").GetComponent(typeof(Text)) as Text;
    }
    void RegisterAllMessages()
    {
        m_tconfirmBB.onClick.AddListener(ResponseTconfirmB);
    }
    void UnregisterAllMessages()
    {
        m_tconfirmBB.onClick.RemoveAllListeners();
    }
    void executeInit()
    {}

    public void mReset(GameDefine.GetTruthRewardInfo _truthMessage)
    {
        m_truthtitleTextT.text = "恭喜你获得";
        // pic_id is used as a sprite name for IconManager.
        m_truthImageI.sprite = IconManager.Instance.GetSpriteByImgName( _truthMessage.pic_id);
        m_turthImgaeNameT.text = _truthMessage.goods_name;
        actType = _truthMessage.activeType;
        channel = _truthMessage.phone_Channel;
    }

    void ResponseTconfirmB()
    { 
        
         PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard,true);
         // The channel enum is sent as an int alongside the activity type.
         vp_GlobalEvent<PopGiftManager.ActiveType, int>.Send(EventName.PHONE_UPLOAD_ACTIVEM, actType,(int)channel);

         Destroy(this.gameObject);
        
    }

  
}
