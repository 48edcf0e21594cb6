/*
 * Shows the next endless-mode power stage reward for the current scroll level count. UpdateUI
 * takes the stage index from RankManager and writes that stage's description. It puts any weapon
 * reward in the separate weapon slot and clones the hidden award item template into the grid for
 * every other reward. It then sets visibility from the stage state. The claim button's listener is
 * added in OnEnable and removed in OnDisable, and a click asks RankManager to claim the stage at
 * the stored index.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessAward : MonoBehaviour
{
    private Transform m_trans;

    private Text m_describeText;
    private HorizontalLayoutGroup m_grid;
    private AwardItem m_item;
    private Button m_getAwardButton;
    private GameObject m_uncompleteText;
    private GameObject m_completeText;
    

    private int m_index;
    private GameDefine.ObjectInfo[] m_awards;

    private GameObject m_weapon;
    private Image m_weaponIcon;
    private Text m_weaponName;

    void Awake()
    {
        m_trans = transform;
        m_describeText = m_trans.Find("Describe").GetComponent<Text>();
        m_grid = m_trans.Find("grid").GetComponent<HorizontalLayoutGroup>();
        m_item = m_trans.Find("grid/awardItem").GetComponent<AwardItem>();
        // The template stays inactive; only its clones appear in the grid.
        m_item.gameObject.SetActive(false);
        m_getAwardButton = m_trans.Find("getAwardButton").GetComponent<Button>();
        m_uncompleteText = m_trans.Find("uncompleteText").gameObject;
        m_completeText = m_trans.Find("completeText").gameObject;
        m_weapon = m_trans.Find("weapon").gameObject;
        m_weaponIcon = m_trans.Find("weapon/icon").GetComponent<Image>();
        m_weaponName = m_trans.Find("weaponName").GetComponent<Text>();
    }

  
    void OnDestroy()
    {
    }


    void OnEnable()
    {
        // Paired with RemoveAllListeners in OnDisable, so enabling the panel again does not stack
        // handlers on the button.
        m_getAwardButton.onClick.AddListener(OnGetAward);
    }

    void OnGetAward()
    {
		AudioMusicManager.PlayEffectByID ("UI_button");
        // Uses m_index from the last UpdateUI, so UpdateUI must have run before the button is
        // clicked.
        RankManager.Instance.GetPowerStage(RankManager.Instance.PowerStages[m_index].m_wave);
    }

    void OnDisable()
    {
        m_getAwardButton.onClick.RemoveAllListeners();
    }

    public void UpdateUI()
    {
        m_index = RankManager.Instance.GetIndex(GlobalLevelData.Instance.GetScrollLevelCount());
		// An index at or past the reward table size means no stage is left, so the panel hides
		// itself and stops.
		if (m_index >= endless_level_reward.Instance ().num ()) {
			gameObject.SetActive (false);
			return;
		}
        int nextRewardID = RankManager.Instance.PowerStages[m_index].m_rewardID;
        GameDefine.ObjectInfo[] info = RankManager.Instance.GetReward(nextRewardID);

        GameObject go = null;
        m_describeText.text = RankManager.Instance.PowerStages[m_index].m_describe;
        m_weapon.SetActive(false);
        m_weaponName.gameObject.SetActive(false);
        for (int i = 0; i < info.Length; i++)
        {
            // Weapons never go into the grid; if several weapon rewards exist, the last one fills
            // the weapon slot.
            if (info[i].objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                m_weapon.SetActive(true);
                m_weaponName.gameObject.SetActive(true);
                m_weaponName.text = wpnConfig.Instance().getById(info[i].objectId.ToString(), "wpn_name");
                string imageString = wpnConfig.Instance().getById(info[i].objectId.ToString(), "wpn_config");
                m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(imageString);
                m_weaponIcon.SetNativeSize();
                continue;
            }

            // Each clone is placed under the grid with zero position and rotation and unit scale,
            // so the layout group arranges it.
            go = Instantiate(m_item.gameObject);
            go.SetActive(true);
            go.transform.SetParent(m_grid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            AwardItem item = go.GetComponent<AwardItem>();
            item.UpdateUI(info[i]);
        }

        UpdateState((EN_AWARDSTATE)RankManager.Instance.PowerStages[m_index].m_state);
    }

    void UpdateState(EN_AWARDSTATE state)
    {
        // All three state controls are hidden. The panel itself stays visible only while the stage
        // is uncompleted; e.g. a completed stage hides the whole panel.
        m_getAwardButton.gameObject.SetActive(false);
        m_uncompleteText.SetActive(false);
        m_completeText.SetActive(false);
        gameObject.SetActive(state == EN_AWARDSTATE.e_UnComplete);
    }
}
