/*
 * Drives the Boss Challenge result screen. SetResult records the outcome, shows the win or loss
 * art and fills a ten-cell defence gauge. On a win it also reports the defence value to the server
 * through EndFight. It then calls CreateReward, which asks BossCLGGameMgr for the rewards, grants
 * them through SaveReward and shows one pooled ItemSlot per reward. Awake must run first, because
 * it resolves every child reference and creates both pools.
 */
using UnityEngine ;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;
using pvp;

public class BossCLGSuccessMgr : MonoBehaviour
{
    private Image m_successPic;
    private Image m_failPic;
    private Text m_DefenceValue;
    private Button m_back;
    private Button m_Again;
    private GameObject m_rewardNode;
    private GameObject m_itemPrefab;
    private List<ItemSlot> m_datalist;
    private List<GameObject> m_uilist;
    /// <summary>
    /// Ten gauge cells that Awake fills from the first ten children of PowerGroup, so that group
    /// must have at least ten children.
    /// </summary>
    private GameObject[] m_DefenceGrid = new GameObject[10];

    private void Awake ()
    {
        m_successPic = transform.Find("Amin/resultSuccess").GetComponent<Image>();
        m_failPic = transform.Find("Amin/resultFail").GetComponent<Image>();
        m_DefenceValue = transform.Find("DefenceIcon/Value").GetComponent<Text>();
        m_back = transform.Find("ExitBtn").GetComponent<Button>();
        m_Again = transform.Find("AgainBtn").GetComponent<Button>();
        m_itemPrefab = transform.Find("blackground3/itemslot").gameObject;
        m_rewardNode = transform.Find("blackground3").gameObject;
        // The template stays hidden, so clones made from it start inactive too; CreateReward
        // switches them on before filling them.
        m_itemPrefab.SetActive(false);

        Transform temptra = transform.Find("DefenceIcon/bg/PowerGroup");
        for(int i=m_DefenceGrid.Length-1; i>=0; i--)
        {
            this.m_DefenceGrid[i] = temptra.GetChild(i).gameObject;
        }

        this.m_datalist = new List<ItemSlot>();
        this.m_uilist = new List<GameObject>();
    }

    public void Again()
    {
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        Application.LoadLevel("loading");
    }

    /// <summary>
    /// Keeps m_uilist and m_datalist the same length and index-aligned: it grows them to the reward
    /// count, hides surplus slots and fills the rest. With 3 pooled slots and 5 rewards, two slots
    /// are created; with 5 slots and 2 rewards, slots 2 to 4 are hidden.
    /// </summary>
    private void CreateReward(bool iswin)
    {
        GameDefine.ObjectInfo[] temlist = BossCLGGameMgr.Instance.CreateReward(iswin);
        // Rewards are granted to the player before the pooled slots are touched.
        SaveReward(temlist);
        int j = m_uilist.Count;
        int leng = temlist.Length;
        while(j < leng)
        {
            GameObject temgo = Instantiate(m_itemPrefab);
            ItemSlot itemdata = temgo.GetComponent<ItemSlot>();
            m_datalist.Add(itemdata);
            m_uilist.Add(temgo);
            temgo.transform.SetParent(m_rewardNode.transform);
            temgo.transform.localScale = Vector3.one;
            j = m_uilist.Count;
        }

        if(j > leng)
        {
            for(int i=leng; i<j; i++)
            {
                m_uilist[i].gameObject.SetActive(false);
            }
        }

        for(int i=0; i<leng; i++)
        {
            if(!m_datalist[i].gameObject.activeInHierarchy)
            {
                m_datalist[i].gameObject.SetActive(true);
            }
            m_datalist[i].SetRewardItem(temlist[i]);

        }
    }

    /// <summary>
    /// The default of true means a call with no argument records a win.
    /// </summary>
    public void SetResult(bool issuccess=true)
    {
        SaveManager.Instance.AddBCLG((CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)issuccess);
        BattleUIManager.Instance.gameObject.SetActive(false);

        if(issuccess)
        {
            m_successPic.gameObject.SetActive(true);
            m_failPic.gameObject.SetActive(false);

            // On a win the back button unlocks only after half a second; on a loss it unlocks at
            // once.
            TimerUtil.In(0.5f, delegate() {
                m_back.interactable = true;
            });

            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt tempint = BossCLGGameMgr.Instance.Current_DefenceValue;
            m_DefenceValue.text = tempint.ToString();
        
            // Scales the defence value to tenths of the maximum with integer division: 7 of 10
            // gives 7, and 3 of 7 gives 30 / 7 = 4. Max_DefenceValue must be non-zero.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt showvalue = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)((int)BossCLGGameMgr.Instance.Current_DefenceValue * 10);
            showvalue = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)((int)showvalue / (int)BossCLGGameMgr.Instance.Max_DefenceValue);
            EndFight((int)tempint, true);

            // Cells above the scaled value are hidden, so a value of 4 leaves cells 0 to 4
            // visible.
            for(int i=(int)showvalue+1; i<m_DefenceGrid.Length; i++)
            {
                m_DefenceGrid[i].SetActive(false);
            }
        }
        else
        {
            m_successPic.gameObject.SetActive(false);
            m_failPic.gameObject.SetActive(true);
            m_back.interactable = true;
            m_DefenceValue.text = "0";

            // A loss empties the whole gauge and shows a defence value of 0.
            for(int i=0; i<m_DefenceGrid.Length; i++)
            {
                m_DefenceGrid[i].SetActive(false);
            }
        }
        
        this.CreateReward(issuccess);
    }

    private void SaveReward(GameDefine.ObjectInfo[] tempintlist)
    {
        // Each reward goes to AddObjectManager with the fixed value 95, from the last entry to the
        // first.
        for(int i=tempintlist.Length-1; i>=0; i--)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(tempintlist[i], 95);
        }
    }


    /// <summary>
    /// Sends the end-of-fight report, with the defence value as fight_score plus the victory flag;
    /// the reply arrives in OnEndFight. Only the win branch of SetResult calls it.
    /// </summary>
    private void EndFight(int _defenceValue, bool isWin)
    {
        uint cmd = 100088u;
        pvp.CSEndFightReq req = new pvp.CSEndFightReq();
        req.rank_type = 2600;
        req.is_victory = isWin;
        req.fight_score = _defenceValue;

        HttpUtility.Instance.HttpRequest(2,
            false,
            true,
            cmd,
            req,
            OnEndFight);
    }

    private void OnEndFight(uint _cmd, byte[] _content)
    {
        // Decodes the reply with PackCodec; nothing further is done with it in either case.
        CSEndFightRes res = PackCodec.Deserialize<CSEndFightRes>(_content);
        if (res != null && res.RetCode == 0)
        {
        }
    }
}
