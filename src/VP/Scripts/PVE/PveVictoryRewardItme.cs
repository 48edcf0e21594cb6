/*
 * One reward slot showing the shared weapon debris icon and a label of its name and count. Setup
 * runs on the first Init and hides the slot, leaving its owner to show it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PveVictoryRewardItme : MonoBehaviour
{
    public Transform m_Transform;
    private ObscuredBool m_IsAwake = false;
    private Image m_ico;
    private Text m_neme;

    private void zAwake()
    {
        this.m_IsAwake = true;
        this.m_ico = base.GetComponent<Image>();
        this.m_neme = base.transform.Find("neme").GetComponent<Text>();
        this.m_Transform = base.transform;
        base.gameObject.SetActive(false);
        this.m_neme.gameObject.SetActive(true);
    }

    public void Init(string itemId, ObscuredInt itemNum)
    {
        if (!this.m_IsAwake)
        {
            this.zAwake();
        }
        // With a count of 3, the label reads the debris name followed by x3.
        this.m_neme.text = string.Format("{0}x{1}", PveManager.Instance.WpnDebrisInfo.m_debrisName, itemNum.ToString());
        this.m_ico.sprite = PveManager.Instance.WpnDebrisInfo.m_debrisSprite;
    }
}
