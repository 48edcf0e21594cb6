using UnityEngine;
using UnityEngine.UI;

public class LotteryItem : MonoBehaviour
{
    private Image m_iconImage;
    private Image m_frameImage;
    private Text m_nameText;
    private GameObject m_selectGo;

    public LotteryData Data { get; private set; }

    void Awake()
    {
        m_iconImage = transform.Find("Icon").GetComponent<Image>();
        m_frameImage = transform.GetComponent<Image>();
        m_nameText = transform.Find("Text").GetComponent<Text>();
        m_selectGo = transform.Find("Select").gameObject;
    }

    public void UpdateItem(LotteryData data)
    {
        Data = data;
        m_nameText.text = data.NickName;
        m_iconImage.sprite = IconManager.Instance.GetSpriteByImgName(data.PicName);
        if (m_frameImage != null)
        {
            m_frameImage.sprite = IconManager.Instance.GetSpriteByImgName(data.FrameName);
        }
    }

    public void Select()
    {
        m_selectGo.SetActive(true);
    }

    public void Cancel()
    {
        m_selectGo.SetActive(false);
    }
}
