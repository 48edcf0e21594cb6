/*
 * Offers to equip newly bought or received weapons. SetWeaponID fills in the title and the weapon
 * list, and the confirm button equips each listed weapon through GunDataManager. Once the opening
 * animation stops, a guide event announces the panel once per enable. In the battle scene,
 * enabling the panel pauses the game and turns the animation off instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NewWeaponBoard : MonoBehaviour
 {
    private Animation m_anim;
    Button cancelButton;
    Button comfrimButton;
    Text desText;
    Text titleText;
    private List<int> m_weaponList = new List<int>(); //枪械list
    private Camera cam;
    private bool m_isStartAni;
    
    void Awake()
    {
        m_anim = transform.Find("CurUi/PanelBg").GetComponent<Animation>();
        cancelButton = transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>();
        comfrimButton = transform.Find("CurUi/PanelBg/shopSuccess/Comfrim").GetComponent<Button>();
        desText = transform.Find("CurUi/PanelBg/shopSuccess/desText").GetComponent<Text>();
        titleText = transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        cam = transform.Find("Camera").GetComponent<Camera>();
        cancelButton.onClick.AddListener(CloseWindow);
        comfrimButton.onClick.AddListener(EquipWeapon);
    }

    void Start()
    {
        // This guide step gets camera depth 14 and every other case gets 20; the depth decides
        // where this camera's view falls in the draw order relative to other cameras.
        if (GuideSystem.Instance().getSpecialType() == EN_CLIENTGUIDEMODE.MAIN_CHOOSE_DOUBLE_NEW_WEAPON1)
            cam.depth = 14;
        else
            cam.depth = 20;
    }

    void OnEnable()
    {
        m_isStartAni = true;
        // Equals compares the whole scene name, so only a scene named exactly "PlayScene_" takes
        // this branch.
        if (GlobalLevelData.Instance.m_curScene.Equals("PlayScene_"))
        {
            PauseGameManager.Instance().PauseGame();  // 暂停战斗游戏
            m_anim.enabled = false;
        }
        else if (m_anim != null)
        {
            m_anim.enabled = true;
        }
    }

    void Update()
    {
        if (m_isStartAni)
        {
            // Fires once per enable, because the flag is cleared as soon as the animation is seen
            // not playing.
            if (m_anim != null && !m_anim.isPlaying)
            {
                m_isStartAni = false;
                //通知新手指引系统新界面出现了
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "EquipWpnUI");
            }
        }
    }

    /// <summary>
    /// 设置枪械ID
    /// </summary>
    /// <param name="weaponList"></param>
    public void SetWeaponID(List<int> weaponList, EN_WEAPONTIPTYPE titleType)
    {
        // Clear empties whichever list was held before. The field then points at the caller's list
        // itself, not a copy, so later changes by the caller show up here.
        m_weaponList.Clear();
        m_weaponList = weaponList;
        // Any title type other than these two leaves the previous title text in place.
        switch (titleType)
        {
            case EN_WEAPONTIPTYPE.e_BuySuccess:
                titleText.text = "恭喜您购买成功";
                break;
            case EN_WEAPONTIPTYPE.e_GetSuccess:
                titleText.text = "领取成功";
                break;
        }

        desText.text = "是否立刻装备新枪械";
    }

    /// <summary>
    /// 使用枪械
    /// </summary>
    public void EquipWeapon()
    {
        //如果不为空，装备枪械
        if (m_weaponList.Count > 0)
        {
            for (int i = 0; i < m_weaponList.Count; i++)
            {
                GunDataManager.Instance.UseGun(m_weaponList [i]);
            }
            // The popup is removed only when at least one weapon was equipped. With an empty list
            // it stays open, but the guide click event is still sent.
            PopUiManager.GetInstance().RemovePopUI(gameObject);
        }

        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Comfrim");
    }

    public void CloseWindow()
    {
        PopUiManager.GetInstance().RemovePopUI(gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
