/*
 * Shows the player's running gold total at the top of the screen and pulses the counter when gold
 * is added through the GOLDEFFECTADD event. The diamond image is shown in the E_Golden2 mode and
 * the gold image otherwise. The total changes at once, but the text catches up only after the
 * pulse finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldUITopManager : MonoBehaviour {
    private Transform m_icon;
    private Text m_GoldText;
    private Transform m_GoldGroup;


    private int m_GoldNum = 0;

    GameObject m_goldImage;
    GameObject m_diamonImage;
    private void Awake()
    {
        m_goldImage = transform.Find("GoldGroup/GoldImage").gameObject;
        m_diamonImage = transform.Find("GoldGroup/DiamondImage").gameObject;
        // GetGoldposition reports this gold image's position in either mode.
        m_icon = m_goldImage.transform;

            Transform gold = transform.Find("GoldGroup/GoldNumText");
            if (gold != null)
            {
                m_GoldText = gold.GetComponent<Text>();
            }
            m_GoldGroup = transform.Find("GoldGroup");
            m_goldImage.SetActive(GoldenStatic.m_curModeType != EN_MODETYPE.E_Golden2);           
            m_diamonImage.SetActive(GoldenStatic.m_curModeType == EN_MODETYPE.E_Golden2);

            vp_GlobalEvent<int>.Register(EventName.GOLDEFFECTADD, AddGold);
    }
	
	void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.GOLDEFFECTADD, AddGold);   
	}
    void Start()
    {
        if (m_GoldText != null)
        {
            m_GoldText.text = m_GoldNum.ToString();
        }
    }

    private void AddGold(int _num)
    {
        // Added before the tween starts, so each of several quick additions counts, and whichever
        // sequence finishes last writes the final total.
        m_GoldNum += _num;

        // Scales the group to 2 and back to 1 over 0.2 seconds in total, then refreshes the text.
        DOTween.Sequence().Append(m_GoldGroup.transform.DOScale(2, 0.1f))
                        .Append(m_GoldGroup.transform.DOScale(1, 0.1f))
                        .OnComplete(UpdateUI);
    }
    public Vector3 GetGoldposition()
    {
        if (m_icon != null)
        {
            return m_icon.position;
        }
        return Vector3.zero;
    }

    public void UpdateUI()
    {
        if (m_GoldText != null)
        {
            m_GoldText.text = m_GoldNum.ToString();
        }
    }
}
