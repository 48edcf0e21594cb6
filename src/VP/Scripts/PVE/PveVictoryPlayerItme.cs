/*
 * One player's row on the PVE victory board. It looks up its child widgets on first use; Refresh
 * then shows the MVP badge, the name, the weapon icon, the score and the reward slots for the
 * bosses reached. The three reward slots follow the same wave thresholds used when the prizes are
 * granted.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PveVictoryPlayerItme : MonoBehaviour
{
    private ObscuredBool m_IsAwake = false;
    private Image m_ico;
    private Image m_MVP;
    private List<PveVictoryRewardItme> m_rewardItmeList;
    private Text m_playerIntegral;
    private Text m_playerName;
    private GridLayoutGroup m_rewardGrid;

    /// <summary>
    /// Lazy setup guarded by m_IsAwake, so it runs once, on the first Refresh, whether or not Unity
    /// has already awakened the object.
    /// </summary>
    private void zAwake()
    {
        this.m_IsAwake = true;
        this.m_ico = base.transform.Find("gu/ico").GetComponent(typeof(Image)) as Image;
        this.m_MVP = base.transform.Find("MVP").GetComponent(typeof(Image)) as Image;
        this.m_playerIntegral = base.transform.Find("playerIntegral").GetComponent(typeof(Text)) as Text;
        this.m_playerName = base.transform.Find("playerName").GetComponent(typeof(Text)) as Text;
        this.m_rewardGrid = base.transform.Find("rewardGrid").GetComponent(typeof(GridLayoutGroup)) as GridLayoutGroup;
        this.m_rewardItmeList = new List<PveVictoryRewardItme>();
        for (int i = 0; i < 3; i++)
        {
            PveVictoryRewardItme item = base.transform.Find(string.Format("rewardGrid/rewardItme{0}", i)).GetComponent(typeof(PveVictoryRewardItme)) as PveVictoryRewardItme;
            this.m_rewardItmeList.Add(item);
        }
        this.m_MVP.gameObject.SetActive(false);
    }

    public void Refresh(RobotData _roleData, ObscuredString[] itemID, ObscuredInt[] itemNum, bool isMvp)
    {
        if (!this.m_IsAwake)
        {
            this.zAwake();
        }
        if (isMvp)
        {
            this.m_MVP.gameObject.SetActive(true);
        }
        else
        {
            this.m_MVP.gameObject.SetActive(false);
        }
        this.m_playerName.text = _roleData.m_name;
        string _id = _roleData.m_weaponID;
        // Weapon IDs longer than four characters are cut to characters 1 to 4 before the config
        // lookup, so "912345" becomes "1234".
        if (_id.Length > 4)
        {
            _id = _id.Substring(1, 4);
        }
        string str = string.Empty;
        str = wpnConfig.Instance().getById(_id, "wpn_config");
        // A lookup result of "-1" falls back to a fixed icon name.
        if (str == "-1")
        {
            str = "pic_AK47_gold";
        }
        this.m_ico.sprite = IconManager.Instance.GetSpriteByImgName(str);
        this.m_playerIntegral.text = _roleData.m_score.ToString();
        for (int i = 0; i < 3; i++)
        {
            // Slot i is shown once the wave index reaches 2, 4 or 6 respectively.
            if (PveManager.PveWaveIndex >= (i + 1) * 2)
            {
                this.m_rewardItmeList[i].Init(itemID[i], itemNum[i]);
                this.m_rewardItmeList[i].m_Transform.gameObject.SetActive(true);
            }
            else
            {
                // Init runs even for hidden slots, because it triggers the slot's own setup, which
                // assigns m_Transform before it is read.
                this.m_rewardItmeList[i].Init(itemID[i], itemNum[i]);
                this.m_rewardItmeList[i].m_Transform.gameObject.SetActive(false);
            }
        }
    }
}
