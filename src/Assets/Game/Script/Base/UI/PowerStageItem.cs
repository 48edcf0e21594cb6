/*
 * Shows one power-stage reward row. UpdateUI fills in the description, the reward icons cloned
 * from a hidden template, an optional weapon slot and the claim state, all taken from
 * RankManager.PowerStages at the given index. While the row is enabled, its claim button grants
 * the stored awards, passes them to the parent RankUI and reports the stage's wave to RankManager.
 * UpdateUI must run before the button is pressed, because OnGetAward reads the awards array and
 * index that UpdateUI saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GameDefine;

public class PowerStageItem : MonoBehaviour {
	
	private Transform m_trans;
    private Text m_describeText;
    private HorizontalLayoutGroup m_grid;//Grid
	private AwardItem m_item;
    private Button m_getAwardButton;
    private GameObject m_uncompleteText;
    private GameObject m_completeText;
	private int m_index;
	private ObjectInfo[] m_awards;
	public RankUI m_parentUI;
	private List<AwardItem> itemList = new List<AwardItem>();
	private GameObject m_weapon;
	private Image m_weaponIcon;
	private Text m_weaponName;

	void Awake()
	{
		m_trans = transform;
        m_describeText = m_trans.Find("Describe").GetComponent<Text>();
        m_grid = m_trans.Find("grid").GetComponent<HorizontalLayoutGroup>();
        // The template item is hidden and only ever cloned; the clones are kept in itemList and
        // reused by later UpdateUI calls.
        m_item = m_trans.Find("grid/awardItem").GetComponent<AwardItem>();
        m_item.gameObject.SetActive(false);
        m_getAwardButton = m_trans.Find("getAwardButton").GetComponent<Button>();
        m_uncompleteText = m_trans.Find("uncompleteText").gameObject;
        m_completeText = m_trans.Find("completeText").gameObject;
		m_weapon = m_trans.Find ("weapon").gameObject;
		m_weaponIcon = m_trans.Find ("weapon/icon").GetComponent<Image> ();
		m_weaponName = m_trans.Find ("weaponName").GetComponent<Text>();
	}
    /// <summary>
    /// The listener is added on enable and all listeners are removed in OnDisable, so repeated
    /// enable and disable cycles do not stack handlers.
    /// </summary>
    void OnEnable()
	{
		m_getAwardButton.onClick.AddListener (OnGetAward);
	}

	private void OnGetAward()
	{
        AudioMusicManager.PlayEffectByID("UI_button"); 
        // Every stored award is granted locally before the parent UI and RankManager are told
        // about the claim.
        for (int i = 0; i < m_awards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 12);
        }
        if (m_parentUI)
        {
            m_parentUI.ShowPowerAward(m_awards);
        }
		// Uses the index saved by UpdateUI to pick which stage's wave is claimed.
		RankManager.Instance.GetPowerStage (RankManager.Instance.PowerStages [m_index].m_wave);
	}
	void OnDisable(){
        m_getAwardButton.onClick.RemoveAllListeners();
	}



	public void UpdateUI(ObjectInfo[] awards,int index)
	{
		m_index = index;
		m_awards = awards;
		// Weapon slot and name start hidden on each update and are shown again only if a weapon
		// award is found.
		GameObject go = null;

        m_describeText.text = RankManager.Instance.PowerStages[m_index].m_describe;
		m_weapon.SetActive (false);
		m_weaponName.gameObject.SetActive (false);

		// The first fill builds one clone per award. Later fills hide every existing clone, then
		// reuse them by position and clone only when the new list is longer. For example, 3 clones
		// and 5 awards reuses 3 and adds 2, while 5 clones and 2 awards leaves 3 hidden.
		if (itemList.Count <= 0)
        {
			for (int i = 0; i < awards.Length; i++)
			{
				// A weapon award goes to the separate weapon slot, and the break ends the loop, so
				// awards after it in the array get no row.
				if(awards[i].objectType == EN_ObjectType.ObjectWeapen)
				{
					m_weapon.SetActive(true);
					m_weaponName.gameObject.SetActive (true);
					m_weaponName.text = wpnConfig.Instance ().getById (awards[i].objectId.ToString(),"wpn_name");
					var config = wpnConfig.Instance ().getById (awards[i].objectId.ToString(), "wpn_config");
					m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(config);
					m_weaponIcon.SetNativeSize ();
					break;
				}

				go = GameObject.Instantiate(m_item.gameObject);
				go.SetActive(true);
				go.transform.SetParent(m_grid.transform);
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = Vector3.zero;
				go.transform.localScale = Vector3.one;
				AwardItem item = go.GetComponent<AwardItem>();
				itemList.Add (item);
				item.UpdateUI(awards[i]);
			}
		}
		else
        {
			for (int i = 0; i < itemList.Count; i++)
            {
				itemList[i].gameObject.SetActive(false);
			}

			for (int i = 0; i < awards.Length; i++)
            {
				// The same weapon rule as the first fill applies: awards after the weapon get no
				// row.
				if(awards[i].objectType == EN_ObjectType.ObjectWeapen)
				{
					m_weapon.SetActive(true);
					m_weaponName.gameObject.SetActive (true);
					m_weaponName.text = wpnConfig.Instance ().getById (awards[i].objectId.ToString(),"wpn_name");
					var config = wpnConfig.Instance ().getById (awards[i].objectId.ToString(), "wpn_config");
					m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(config);
					m_weaponIcon.SetNativeSize ();
					break;
				}

				if (i < itemList.Count)
                {
					itemList[i].gameObject.SetActive(true);
					itemList[i].UpdateUI(awards[i]);
				}
				else
                {
					go = GameObject.Instantiate(m_item.gameObject);
					go.SetActive(true);
					go.transform.SetParent(m_grid.transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.localScale = Vector3.one;
					AwardItem item = go.GetComponent<AwardItem>();
					itemList.Add (item);
					item.UpdateUI(awards[i]);
				}
			}
		}
        // The stage's stored state is cast to the award-state enum to pick the visible widget.
        UpdateState((EN_AWARDSTATE)RankManager.Instance.PowerStages[m_index].m_state);
	}

	public void UpdateState(EN_AWARDSTATE state)
	{
        // Each of the three states shows exactly one widget: the claim button when complete, the
        // pending text when uncomplete, and the done text once claimed. Any other value hides all
        // three.
        m_getAwardButton.gameObject.SetActive(state == EN_AWARDSTATE.e_Complete);
        m_uncompleteText.SetActive(state == EN_AWARDSTATE.e_UnComplete);
        m_completeText.SetActive(state == EN_AWARDSTATE.e_GetAward);
	}
}
