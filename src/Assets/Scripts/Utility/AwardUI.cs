using UnityEngine;
using UnityEngine.UI;

//奖励面板：显示奖励名和图片，按领取方式发放
public class AwardUI : MonoBehaviour
{
    private Text m_titleText;
    private Image m_picImage;
    private Button m_getButton;
    private GameObject m_phoneTip;

    private GameDefine.ObjectInfo[] m_rewards = new GameDefine.ObjectInfo[0];
    private int m_reason;

    private void Awake()
    {
        m_titleText = transform.Find("Board/Background/info/TitleText").GetComponent<Text>();
        m_picImage = transform.Find("Board/Background/info/Image").GetComponent<Image>();
        m_getButton = transform.Find("Board/Background/info/GetButton").GetComponent<Button>();
        m_phoneTip = transform.Find("Board/Background/info/PhoneTip").gameObject;
        m_getButton.onClick.AddListener(Close);
    }

    public void ShowAward(GameDefine.ObjectInfo[] rewards, string rewardName, string picName, int reason)
    {
        m_rewards = rewards;
        m_reason = reason;
        m_titleText.text = rewardName;
        m_picImage.sprite = IconManager.Instance.GetSpriteByImgName(picName);
        m_phoneTip.SetActive(false);
    }

    public void ShowAward(LuckBoxData data, string rewardName, string picName, int reason)
    {
        ShowAward(RewardManager.GetReward(data.RewardID), rewardName, picName, reason);
    }

    //显示并发放
    public void Get()
    {
        for (int i = 0; i < m_rewards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_rewards[i], m_reason);
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    //只显示，不发放
    public void Show()
    {
    }

    //实物奖励：提示填写手机号，不发放
    public void ShowPhone()
    {
        m_phoneTip.SetActive(true);
    }

    private void Close()
    {
        vp_GlobalEvent.Send(EventName.AWARD_SUCCESS);
        gameObject.SetActive(false);
    }
}
