/*
 * Shows a weapon's skill panel and lets the player upgrade that skill with gold plus materials, or
 * with diamonds. Awake caches the child widgets by hierarchy path and wires both upgrade buttons.
 * One SetUIData overload shows an owned gun and enables upgrades; the other previews a weapon ID
 * at level 1 with no gun attached. Both paths load a SkillInfo into curDataInfo and then call
 * RefrshUI, which sets button visibility, the material list and the cost labels. While enabled,
 * the panel re-colours the costs whenever the global player-data-change event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class WeaponSkillUI : MonoBehaviour {

	Text m_typeName;
	Text m_weaponName;
	/// <summary>
	/// Star images under "start"; SetUIData turns on the first N of them, so N must not exceed the
	/// array length.
	/// </summary>
	Image[] m_startArray;

	/// <summary>
	/// GetComponentsInChildren includes the object itself, so index 0 is the "startbg" transform
	/// and the star backgrounds follow it.
	/// </summary>
	Transform[] m_startbgArray;

	Image m_iconImage;
	Text m_skillNameText;
	Text m_skillLevelText;
	Text m_skillAttackText;
	Text m_skillDesText;
	HorizontalLayoutGroup m_horizontallGrid;

	GameObject m_materItemPrefab;
	/// <summary>
	/// Pool of material slots cloned from the grid's "materItem" child and reused across refreshes;
	/// slots are hidden, never destroyed.
	/// </summary>
	List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();
	GameObject m_noMaters;
	GameObject m_needMaters;

	GameObject m_materText;

	GameObject m_maxGo;

	Button m_diamondUpgradeBtn;
	Text m_diamondText;
	Button m_goldUpgradeBtn;
	Text m_goldText;

	public GameObject UpgradeEffectPrefab;
	ParticleSystem m_upgradeParticle;
	
	AudioSource m_audio;

	Text m_introduceText;
	GameObject m_limitGo;
	Text m_limitDesText;

	/// <summary>
	/// Null in preview mode (the weapon-ID overload), which makes both upgrade handlers return at
	/// once.
	/// </summary>
	GunData gunData;
	SkillData curData;
	/// <summary>
	/// Skill config for the shown level; it is reused across calls and only created when still
	/// null.
	/// </summary>
	SkillInfo curDataInfo;

	GameObject m_bottmBG;

	void Awake()
	{
		m_introduceText = transform.Find ("introduce/weaponText").GetComponent<Text> ();

		m_typeName = transform.FindChild ("name/typeNameText").GetComponent<Text> ();
		m_weaponName = transform.FindChild ("name/weaponNameText").GetComponent<Text> ();
		m_startArray = transform.FindChild ("start").GetComponentsInChildren<Image> ();
		m_startbgArray = transform.FindChild ("startbg").GetComponentsInChildren<Transform> ();

		m_iconImage = transform.Find ("info/icon/iconImage").GetComponent<Image> ();
		m_skillNameText = transform.Find ("info/name/nameText").GetComponent<Text> ();
		m_skillLevelText = transform.Find ("info/name/levelText").GetComponent<Text> ();
		m_skillAttackText = transform.Find ("info/name/attackText").GetComponent<Text> ();
		m_skillDesText = transform.Find ("info/skillDesText").GetComponent<Text> ();
		m_horizontallGrid = transform.Find ("info/grid").GetComponent<HorizontalLayoutGroup> ();
		m_noMaters = transform.Find ("info/noMaters").gameObject;
		m_needMaters = transform.Find ("info/needMaters").gameObject;
		m_materText = transform.Find ("info/materText").gameObject;
		m_maxGo = transform.Find ("info/max").gameObject;

		m_bottmBG = transform.Find ("info/ButtonBGImage").gameObject;

		m_diamondUpgradeBtn = transform.Find ("info/buttonGrid/diamondUpgrade").GetComponent<Button> ();
		m_diamondText = transform.Find ("info/buttonGrid/diamondUpgrade/numText").GetComponent<Text> ();
		m_goldUpgradeBtn  = transform.Find ("info/buttonGrid/goldUpgrade").GetComponent<Button>();
		m_goldText = transform.Find ("info/buttonGrid/goldUpgrade/numText").GetComponent<Text>();

		m_limitGo = transform.Find ("info/limit").gameObject;
		m_limitDesText = transform.Find ("info/limit/DesText").GetComponent<Text> ();

		// UpgradeEffectPrefab must be assigned in the inspector before Awake runs. The effect is
		// parented to the panel and stays inactive until an upgrade plays it.
		GameObject particle_go = Instantiate (UpgradeEffectPrefab);

		particle_go.transform.SetParent (transform);

		m_upgradeParticle = particle_go.GetComponent<ParticleSystem> ();
		
		particle_go.transform.localPosition = new Vector3 (-200, 35, -160);

		particle_go.SetActive (false);

        m_diamondUpgradeBtn.onClick.AddListener (DiamondUpgrade);
		m_goldUpgradeBtn.onClick.AddListener (GoldUpgrade);

	
	}

	void OnEnable()
	{
		// The sound calls below receive this null source.
		m_audio = null;
		vp_GlobalEvent.Register (EventName.PLAYERDATACHANGE, RefreshText);
	}

	void OnDisable()
	{
		m_upgradeParticle.gameObject.SetActive (false);
		// The unregister must mirror the register in OnEnable, so a disabled panel does not keep
		// rewriting cost labels.
		vp_GlobalEvent.Unregister (EventName.PLAYERDATACHANGE, RefreshText);
	}

	/// <summary>
	/// Gold path: materials are checked first, then gold. Only after both pass does it upgrade the
	/// skill and consume the materials, then replay the effect and redraw at the new level.
	/// </summary>
	void GoldUpgrade()
	{
		if(gunData == null || curData == null) return;
		if(SkillDataManager.Instance.IsMaterEnough(curDataInfo.m_requestMaters))
		{
			if(SkillDataManager.Instance.IsGoldEnough(curDataInfo.m_needGold))
			{
				SkillDataManager.Instance.UpgradeSkill(curData);
				SkillDataManager.Instance.CosMater(curDataInfo.m_requestMaters);
				AudioMusicManager.PlayEffectByID("UI_levelup_wpn",m_audio,0f,false,false);
				m_upgradeParticle.gameObject.SetActive(true);
				m_upgradeParticle.Play();
				
				Refresh(curData);

				RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONSKILL);
			}
			else
			{
				PresentModel.m_isDeficiency = true;
				// Records where the purchase popup was opened from before showing the gold gift.
				DataReportManager.instance.POP_PLACE=DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
                PopUiManager.GetInstance().ShowGoldGift ();
            }
		}
		else
		{
			// Materials are short: shows a dialog telling the player to tap a material icon to see
			// where to get it.
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径", false, 0);
		}

	}

	/// <summary>
	/// Diamond path checks only the diamond cost and never calls CosMater, so materials are not
	/// spent here.
	/// </summary>
	void DiamondUpgrade()
	{
		if(gunData == null || curData == null) return;
		if(SkillDataManager.Instance.IsDiamondEnough(curDataInfo.m_needDiamond))
		{
			SkillDataManager.Instance.UpgradeSkill(curData);
			
			AudioMusicManager.PlayEffectByID("UI_levelup_wpn",m_audio,0f,false,false);
			
			m_upgradeParticle.gameObject.SetActive(true);
			m_upgradeParticle.Play();
			
			Refresh(curData);

			RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONSKILL);
        }
		else
		{
			PresentModel.m_isDeficiency = true;
			DataReportManager.instance.POP_PLACE=DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
			PopUiManager.GetInstance().ShowDiamondGift(curDataInfo.m_needDiamond);
		}
	}

	/// <summary>
	/// Skill lookup falls back in order: by the gun's unique ID, then by weapon ID, then the
	/// standby entry for that weapon ID.
	/// </summary>
	public void SetUIData(GunData data)
	{
		gunData = data;
	
		curData = SkillDataManager.Instance.GetSkillDataByUniqueID(data.UniqueID);

		if(curData == null)
		{
			curData = SkillDataManager.Instance.GetSkillDataByWeaponID(data.WeaponID);

			if(curData == null)
			{
				curData = SkillDataManager.Instance.GetGetSkillDataStandby(data.WeaponID);
			}
		}
		
		m_weaponName.text=wpnConfig.Instance().getById(data.WeaponID.ToString(), "type_name");
		m_typeName.text = wpnConfig.Instance().getById(data.WeaponID.ToString(), "wpn_name");

		m_introduceText.text = wpnConfig.Instance ().getById (data.WeaponID.ToString (), "wpn_introduce");
				
		for (int i = 0; i < m_startArray.Length; i++) 
		{
			m_startArray[i].gameObject.SetActive(false);
		}
		// All stars are hidden first, then the first star count are shown; each shown star
		// receives the full count.
		int star = data.WeaponStar.ToInt32();
		
		for (int i = 0; i < star; i++) 
		{
			m_startArray[i].gameObject.SetActive(true);
			WeaponDataManager.instance.SetStars(m_startArray[i],star);

		}
		// Looks up the highest star for the key "weaponID_star". Because the test is i <=
		// highStar, indices 0..highStar are shown. For example, highStar 3 turns on the container
		// and the first three background entries.
		int highStar = wpn_star.Instance().getIntById((data.WeaponID.ToInt32()+"_" + star).ToString(), "highest_star");
		for (int i = 0; i < m_startbgArray.Length; i++) 
		{
			m_startbgArray[i].gameObject.SetActive(false);
			if(i <= highStar)
			    m_startbgArray[i].gameObject.SetActive(true);
		}
		
		Refresh(curData);
	}

	/// <summary>
	/// Preview for a weapon not tied to an owned gun. It loads the weapon's skill at level 1 and
	/// never calls Refresh, which needs gunData.
	/// </summary>
	public void SetUIData(int weaponID,int star)
	{
		gunData = null;
		curData = null;
		int skillID = wpnConfig.Instance().getIntById(weaponID.ToString(), "skill_ID");
		m_weaponName.text = wpnConfig.Instance().getById(weaponID.ToString(), "type_name");
		m_typeName.text = wpnConfig.Instance().getById(weaponID.ToString(), "wpn_name");

		m_introduceText.text = wpnConfig.Instance ().getById (weaponID.ToString (), "wpn_introduce");
		
		for (int i = 0; i < m_startArray.Length; i++) 
		{
			m_startArray[i].gameObject.SetActive(false);
		}
		int starTemp = star;
		
		for (int i = 0; i < starTemp; i++) 
		{
			m_startArray [i].gameObject.SetActive (true);
			WeaponDataManager.instance.SetStars (m_startArray [i], starTemp);
		}

		if(curDataInfo == null)
		{
			curDataInfo = new SkillInfo();
		}

		if(curDataInfo.LoadConfig(skillID,1))
		{
			// The star is passed straight through, so stars at or below the skill limit show the
			// limit panel instead of upgrade buttons.
			RefrshUI(1,star);
		}

		int highStar = wpn_star.Instance().getIntById((weaponID+"_" + starTemp).ToString(), "highest_star");
		for (int i = 0; i < m_startbgArray.Length; i++) 
		{
			m_startbgArray[i].gameObject.SetActive(false);
			if(i <= highStar)
			    m_startbgArray[i].gameObject.SetActive(true);
		}

	}

	void Refresh(SkillData data)
	{
		if(curDataInfo == null)
		{
			curDataInfo = new SkillInfo();
		}

		// The unique ID is passed so the config can match this particular gun's skill; if
		// LoadConfig fails, the UI keeps its previous contents.
		if(curDataInfo.LoadConfig((int)data.SkillID,data.SkillLevel,(int)data.UniqueID))
		{
			RefrshUI(data.SkillLevel,gunData.WeaponStar);
		}
	}

	/// <summary>
	/// Both upgrade buttons need level below the maximum and star above the skill limit. For
	/// example, level 3, maximum 5, star 2 and limit 2 hides the buttons and shows the limit text,
	/// while level 5 shows only the max marker.
	/// </summary>
	void RefrshUI(int level,int star)
	{
		m_skillNameText.text = curDataInfo.m_skill_name;
		m_iconImage.sprite = IconManager.Instance.GetSpriteByImgName (curDataInfo.mres_skill_ui_icon);
		m_skillLevelText.text = "等 级：" + level;
		m_skillAttackText.text = "伤 害:" + curDataInfo.m_skill_damage;
		m_skillDesText.text = curDataInfo.m_skill_describe;
		
		//根据条件来决定是否显示升级按钮
		m_diamondUpgradeBtn.gameObject.SetActive(level < curDataInfo.m_heighestLevel && star > curDataInfo.m_skillLimit);
		m_goldUpgradeBtn.gameObject.SetActive(level < curDataInfo.m_heighestLevel && star > curDataInfo.m_skillLimit);
		m_maxGo.gameObject.SetActive(level >= curDataInfo.m_heighestLevel);
		
		if(star <= curDataInfo.m_skillLimit)
		{
			m_limitGo.SetActive(level < curDataInfo.m_heighestLevel);
			m_limitDesText.text = curDataInfo.m_skillLimitDes;
		}
		else
		{
			m_limitGo.SetActive(false);
		}
		
		// The bottom background shows only when neither the limit panel nor the max marker is
		// active. activeInHierarchy also returns false if a parent is inactive.
		m_bottmBG.SetActive(!m_limitGo.activeInHierarchy && !m_maxGo.activeInHierarchy);
		
		LoadMaters(curDataInfo,star);
		RefreshText ();
	}
	
	/// <summary>
	/// Also runs on every player-data-change event, so each cost turns red when it exceeds the
	/// current balance and white otherwise.
	/// </summary>
	void RefreshText()
	{
		//钻石升级
		m_diamondText.text = curDataInfo.m_needDiamond.ToString();
		if(curDataInfo.m_needDiamond > PlayerDataManager.GetInstance().Diamonds)
		{
			m_diamondText.text = string.Format("<color=#ff0000>{0}</color>",curDataInfo.m_needDiamond);
		}
		else
		{
			m_diamondText.text = string.Format("<color=#ffffff>{0}</color>",curDataInfo.m_needDiamond);
		}
		//金币升级
		m_goldText.text = curDataInfo.m_needGold.ToString();
		if(curDataInfo.m_needGold > PlayerDataManager.GetInstance().GoldMoney)
		{
			m_goldText.text = string.Format("<color=#ff0000>{0}</color>",curDataInfo.m_needGold);
		}
		else
		{
			m_goldText.text = string.Format("<color=#ffffff>{0}</color>",curDataInfo.m_needGold);
		}
	}

	void LoadMaters(SkillInfo data,int star)
	{
		// The material caption and list need at least one material and a star above the limit. The
		// "no materials" marker depends only on the count.
		m_materText.SetActive(data.m_reqestCount > 0 && star > data.m_skillLimit);
		m_noMaters.SetActive(data.m_reqestCount == 0);
		m_needMaters.SetActive(data.m_reqestCount > 0 && star > data.m_skillLimit);
		m_horizontallGrid.gameObject.SetActive(star > data.m_skillLimit);
		// Every pooled slot is hidden first, so slots left over from a skill with more materials
		// don't linger.
		for (int i = 0; i < m_materItems.Count; i++) 
		{
			m_materItems[i].gameObject.SetActive(false);
		}

		if(data.m_reqestCount == 0) return;
		// On first use the grid's "materItem" child becomes the template, and one clone is made
		// per required material.
		if(m_materItemPrefab == null)
		{
			m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
			
			for (int i = 0; i < data.m_reqestCount; i++) 
			{
				var materItemGameObject = Instantiate(m_materItemPrefab) as GameObject;
				var equipMateItem = materItemGameObject.GetComponent<EquipMaterItem>();
				materItemGameObject.gameObject.SetActive(true);
				materItemGameObject.transform.SetParent(m_horizontallGrid.transform);
				materItemGameObject.transform.localPosition = Vector3.zero;
				materItemGameObject.transform.localRotation = Quaternion.identity;
				materItemGameObject.transform.localScale = Vector3.one;
				
				m_materItems.Add(equipMateItem);
			}
		}
		else
		{
			// Later calls reuse the pool, cloning extra slots only when this skill needs more than
			// the pool holds.
			if(data.m_reqestCount <= m_materItems.Count)
			{
				for (int i = 0; i < data.m_reqestCount; i++) 
				{
					m_materItems[i].gameObject.SetActive(true);
				}
			}
			else
			{
				for (int i = 0; i < m_materItems.Count; i++) 
				{
					m_materItems[i].gameObject.SetActive(true);
				}
				for (int i = m_materItems.Count-1; i < data.m_reqestCount-1; i++) 
				{
					GameObject materItemGameObject = Instantiate(m_materItemPrefab);
					EquipMaterItem equipMateItem = materItemGameObject.GetComponent<EquipMaterItem>();
					materItemGameObject.gameObject.SetActive(true);

					materItemGameObject.transform.parent = m_horizontallGrid.transform;
                    materItemGameObject.transform.localPosition = Vector3.zero;
                    materItemGameObject.transform.localRotation = Quaternion.identity;
                    materItemGameObject.transform.localScale = Vector3.one;

					m_materItems.Add(equipMateItem);
				}
			}
		}

		// Binds slot i to material i; this assumes the pool holds at least the requested count of
		// slots.
		for (int i = 0; i < data.m_reqestCount; i++) {
			m_materItems[i].InitUIByPartDAta(data.m_requestMaters[i]);
		}
	}
	/// <summary>
	/// Reports the gun's combat value for its current star, reading it after the upgrade and
	/// passing the same value in both CE arguments.
	/// </summary>
	void RecodeCE(DataReportManager.EN_ITEMSOURCE source)
	{
		string gunName=wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "wpn_name");
		int curStar=gunData.WeaponStar.ToInt32();	
		int ce=WeaponDataManager.instance.GetWeaponData(gunData.WeaponID.ToString()+"_"+curStar).CE;
		DataReportManager.instance.CEChange(gunName,curStar,source,ce,ce);
	}
}
