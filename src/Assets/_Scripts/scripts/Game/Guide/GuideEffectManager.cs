/*
 * Runs one step of an in-game tutorial, using the step id captured in Awake to read that step's
 * settings from the guide table. showGuide applies them in a fixed order: joystick lock, grey
 * mask, highlighted button pulled under this object, hand pointer, tip board, then camera
 * close-up. It then either pauses the game at once or starts a half-second timer in Update, after
 * which clicks on this object raise GUIDE_FINISH. HighlightButtonBack and backGuidePause are
 * public and undo the reparenting and the pause.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuideEffectManager : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Time.time when the click delay started; zero means no delay is running, which is what Update
    /// tests.
    /// </summary>
    float timeOld;
    /// <summary>
    /// Delay in seconds between showGuide and the moment clicks are accepted.
    /// </summary>
    float timeValue = 0.50f;
    /// <summary>
    /// Guide step id, fixed in Awake and used as the row key for every table lookup in this class.
    /// </summary>
    private int m_currentID;
    /// <summary>
    /// Set only when the button was actually reparented, so HighlightButtonBack does nothing if
    /// there is nothing to restore.
    /// </summary>
    private bool m_isHighlightChange;
    private Transform m_Highlightbutton;
    /// <summary>
    /// This and the other m_orgin fields hold the button's parent, sibling index, scale and local
    /// position from before reparenting, for HighlightButtonBack.
    /// </summary>
    private Transform m_orginParent;
    Joystick m_joyStick;
    int m_orginIndex;
    Vector3 m_orginLocalScale;
    Vector3 m_orginLocalPos;
    /// <summary>
    /// Only resumeTouch sets this to true, so a step that pauses at once in showGuide never sends
    /// GUIDE_FINISH from this component.
    /// </summary>
    bool m_isTouch;

    void Awake()
    {
        // Read here, before showGuide runs, so this component stays bound to whichever step was
        // current when it was created.
        m_currentID = GuideManager.Instance().GetCurrentID();
        // GameObject.Find only finds active objects; if no joystick is found, the lock and unlock
        // calls below are skipped.
        GameObject joyStick = GameObject.Find("joyStickControl");
        if (joyStick)
        {
            m_joyStick = joyStick.GetComponent<Joystick>();
        }
        m_isTouch = false;
    }

    // Use this for initialization
    void Start()
    {
       
    }

    public int GetCurrentID()
    {
        return m_currentID;
    }

    /// <summary>
    /// Called once from Update when the delay ends; it enables clicks and only then applies the
    /// pause, so a delayed step keeps the game running for the first half second.
    /// </summary>
    void resumeTouch()
    {
        m_isTouch = true;
        showGuidePause();
    }

    public void showGuide()
    {
        // The joystick is locked here at once, even on the delayed path, while the game pause
        // itself may come later through resumeTouch.
        showJoystickPause();
        // Order matters: showHand reads the highlighted button set by showHighlightButton, so the
        // button must be resolved first.
        showMasking();
        showHighlightButton();
        showHand();
        showTipsBoard();
        showCloseUp();

        //等待玩家点击
        if (guide.Instance().getIntById(m_currentID.ToString(), "conditions_finish") == 1)
        {
            // Example: showGuide at Time.time 12.0; Update at 12.51 finds 0.51 > 0.5 and calls
            // resumeTouch.
            timeOld = Time.time;
        }
        else
        {
            //暂停游戏
            showGuidePause();
        }
    }

    void Update()
    {
        if (timeOld > 0 && Time.time - timeOld > timeValue)
        {
            resumeTouch();
            // Resetting to zero stops the check, so resumeTouch runs only once per delay.
            timeOld = 0;
        }
    }

    //显示遮罩
    void showMasking()
    {
        if (guide.Instance().getIntById(m_currentID.ToString(), "masking") == 1)
        {
            transform.Find("greyShade").gameObject.SetActive(true);
        }
    }

    void showHighlightButton()
    {
        // A value of -1 means the step has no button; any other value is passed to
        // ReturnHighLightButton.
        if (guide.Instance().getIntById(m_currentID.ToString(), "button") != -1)
        {
            // Most cases in ReturnHighLightButton read .transform on a GameObject.Find result,
            // which throws when the object is missing; the catch turns that into null.
            try { m_Highlightbutton = ReturnHighLightButton(); }
            catch (System.NullReferenceException) { m_Highlightbutton = null; }
            if (m_Highlightbutton == null)
            {
                LogSystem.Logger.LogError("Get m_Highlightbutton Fialed!!!!");
                // With no button the whole guide is hidden, but the code below still runs; it
                // skips reparenting because the button is null.
                GuideManager.Instance().HideGuide();
            }
        }

        //显示高亮按钮
        if (m_Highlightbutton && guide.Instance().getIntById(m_currentID.ToString(), "masking") == 1)
        {
            m_isHighlightChange = true;
            // State is saved before SetParent so the button can be put back exactly.
            m_orginParent = m_Highlightbutton.parent;

            m_orginIndex = m_Highlightbutton.GetSiblingIndex();
            m_orginLocalScale = m_Highlightbutton.localScale;
            m_orginLocalPos = m_Highlightbutton.localPosition;
            int cur_guide_id = guide.Instance().getIntById(m_currentID.ToString(), "button");
            //因为图片的shader需要拿到 UI mask 的参数去计算，而这些图片的父节点有 UI mask，所以需要剥离
            if (cur_guide_id == 27 || cur_guide_id == 25 || cur_guide_id == 26)
            {
                //叠层不可变，mask 操作影响显示层
                m_Highlightbutton.SetParent(transform, false);
            }
            else
            {
                // The one-argument SetParent keeps the world position, so the button stays where
                // it was on screen. The false branch above keeps the local values instead, so ids
                // 25, 26 and 27 keep their old local offset relative to this object.
                m_Highlightbutton.SetParent(transform);
            }
            
            
        }
    }


    // 高亮按钮回退到原来父节点
    public void HighlightButtonBack()
    {
        if (m_isHighlightChange)
        {
            // SetParent keeps the world position here too, so the local scale and position are
            // then set back explicitly. The flag is never cleared, so calling this again repeats
            // the restore.
            m_Highlightbutton.SetParent(m_orginParent);
            m_Highlightbutton.SetSiblingIndex(m_orginIndex);
            m_Highlightbutton.localScale = m_orginLocalScale;
            m_Highlightbutton.localPosition = m_orginLocalPos;
        }

    }

    //显示手势及方向
    void showHand()
    {
        if (guide.Instance().getIntById(m_currentID.ToString(), "finger") == 1)
        {
            Transform handObj = transform.Find("hand");
            handObj.gameObject.SetActive(true);
            int locX = guide.Instance().getIntById(m_currentID.ToString(), "finger_X");
            int locY = guide.Instance().getIntById(m_currentID.ToString(), "finger_Y");
            // The finger_X and finger_Y offsets are added to the button's local position. Example:
            // button at (100, -40) with offsets (30, 20) puts the hand at (130, -20). This needs a
            // resolved button.
            handObj.localPosition = new Vector3(m_Highlightbutton.localPosition.x + locX,
                m_Highlightbutton.localPosition.y + locY,
                m_Highlightbutton.localPosition.z);
            // Puts the hand one slot after the button, so it draws on top when both share a
            // parent. Example: button at index 3 gives hand index 4.
            handObj.SetSiblingIndex(m_Highlightbutton.GetSiblingIndex() + 1);

            // finger_ctrl 1 is a tap: the click effect is shown and the slide animation is off.
            // For every other value the effect is hidden.
            if (guide.Instance().getIntById(m_currentID.ToString(), "finger_ctrl") == 1)
            {
                handObj.Find("handImage").GetComponent<Animator>().SetBool("isSlider", false);
                handObj.Find("uief_dianji_2D").gameObject.SetActive(true);
            }
            else
            {
                handObj.Find("uief_dianji_2D").gameObject.SetActive(false);
            }

            // A value of 2 turns on the slide animation and 3 the left slide; neither bool is
            // cleared here.
            if (guide.Instance().getIntById(m_currentID.ToString(), "finger_ctrl") == 2)
            {
                handObj.Find("handImage").GetComponent<Animator>().SetBool("isSlider", true);
            }
            if (guide.Instance().getIntById(m_currentID.ToString(), "finger_ctrl") == 3)
            {
                handObj.Find("handImage").GetComponent<Animator>().SetBool("isSliderLeft", true);
            }
        }
    }

    //显示dialog
    void showTipsBoard()
    {
        //系统tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 2)
        {
            Transform systembBoardObj = transform.Find("guideTips/systemBoard");
            systembBoardObj.gameObject.SetActive(true);
            systembBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 3)
        {
            Transform chatBoardObj = transform.Find("guideTips/chatBoard");
            chatBoardObj.gameObject.SetActive(true);
            chatBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //非动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 4)
        {
            // The small boards are placed at dialog_X and dialog_Y in local space with z at 0.
            int dialogX = guide.Instance().getIntById(m_currentID.ToString(), "dialog_X");
            int dialogY = guide.Instance().getIntById(m_currentID.ToString(), "dialog_Y");
            Transform normalBoardObj = transform.Find("normalSmallBoard");
            normalBoardObj.gameObject.SetActive(true);
            normalBoardObj.localPosition = new Vector3(dialogX, dialogY, 0);
            normalBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //非动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 5)
        {
            int dialogX = guide.Instance().getIntById(m_currentID.ToString(), "dialog_X");
            int dialogY = guide.Instance().getIntById(m_currentID.ToString(), "dialog_Y");
            // Value 5 maps to the _1 board, so the suffix is the dialog value minus 4. Example:
            // dialog 8 uses normalSmallBoard_4.
            Transform normalBoardObj = transform.Find("normalSmallBoard_1");
            normalBoardObj.gameObject.SetActive(true);
            normalBoardObj.localPosition = new Vector3(dialogX, dialogY, 0);
            normalBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //非动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 6)
        {
            int dialogX = guide.Instance().getIntById(m_currentID.ToString(), "dialog_X");
            int dialogY = guide.Instance().getIntById(m_currentID.ToString(), "dialog_Y");
            Transform normalBoardObj = transform.Find("normalSmallBoard_2");
            normalBoardObj.gameObject.SetActive(true);
            normalBoardObj.localPosition = new Vector3(dialogX, dialogY, 0);
            normalBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //非动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 7)
        {
            int dialogX = guide.Instance().getIntById(m_currentID.ToString(), "dialog_X");
            int dialogY = guide.Instance().getIntById(m_currentID.ToString(), "dialog_Y");
            Transform normalBoardObj = transform.Find("normalSmallBoard_3");
            normalBoardObj.gameObject.SetActive(true);
            normalBoardObj.localPosition = new Vector3(dialogX, dialogY, 0);
            normalBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }

        //非动画Tips
        if (guide.Instance().getIntById(m_currentID.ToString(), "dialog") == 8)
        {
            int dialogX = guide.Instance().getIntById(m_currentID.ToString(), "dialog_X");
            int dialogY = guide.Instance().getIntById(m_currentID.ToString(), "dialog_Y");
            Transform normalBoardObj = transform.Find("normalSmallBoard_4");
            normalBoardObj.gameObject.SetActive(true);
            normalBoardObj.localPosition = new Vector3(dialogX, dialogY, 0);
            normalBoardObj.Find("boardText").GetComponent<Text>().text = guide.Instance().getById(m_currentID.ToString(), "guide_word");
        }
    }

    //展示镜头拉近
    void showCloseUp()
    {
        if (guide.Instance().getIntById(m_currentID.ToString(), "camera") == 1)
        {

            // The close-up object is a sibling of this object's parent, found two levels up.
            Transform closeUpObj = transform.parent.parent.Find("closeUp");
            // getCloseUpObj runs a fresh search on each call; a missing target leaves the game
            // state unchanged and only clears the guiding flag.
            if (getCloseUpObj())
            {
                // The game state is switched before the close-up starts, for as long as the camera
                // move lasts.
                PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
                closeUpObj.gameObject.SetActive(true);
                closeUpObj.GetComponent<CloseUpManagerNew>().StartCloseUp(getCloseUpObj());
            }
            else
            {
                GuideManager.is_guideing = false;
            }
        }

    }

    //操纵杆并行管理
    void showJoystickPause()
    {
        // The lock uses the same pause flag as showGuidePause, but backGuidePause unlocks without
        // checking it.
        if (guide.Instance().getIntById(m_currentID.ToString(), "pause") == 1)
        {
            if (m_joyStick)
            {
                m_joyStick.setJoystickCanMove(false);
            }
        }
    }

    //暂停游戏管理
    void showGuidePause()
    {
        if (guide.Instance().getIntById(m_currentID.ToString(), "pause") == 1)
        {
            //有暂停
            PauseGameManager.Instance().PauseGame();
        }
    }

    public void backGuidePause()
    {
        // Resumes and unlocks whatever the step's pause flag was, so it is also called on steps
        // that never paused.
        PauseGameManager.Instance().ResumeGame();
        if (m_joyStick)
        {
            m_joyStick.setJoystickCanMove(true);
        }
    }

    //响应点击事件

    public void OnPointerClick(PointerEventData eventData)
    {
        // Each click after the delay sends the event again, because nothing here sets m_isTouch
        // back to false.
        if (m_isTouch)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 1);
        }

    }

    /// <summary>
    /// Maps the step's button id to a scene object by name, or for id 31 by tag. Missing objects
    /// throw in most cases and are caught by showHighlightButton. Ids 52 and 53 check first and
    /// return null, and unlisted ids such as 50 hit default and return null. Some ids share a
    /// target: 9 and 39, 25 and 27, 29, 32 and 35, and 34 and 151.
    /// </summary>
    private Transform ReturnHighLightButton()
    {
        switch (guide.Instance().getIntById(m_currentID.ToString(), "button"))
        {
            case 1:
                return GameObject.Find("SceneButton").transform;
            case 2:
                return GameObject.Find("level_1").transform;
            case 3:
                return GameObject.Find("battleStart").transform;
            case 4:
                return GameObject.Find("itemBattleButton").transform;
            case 5:
                return GameObject.Find("joystickImage").transform;
            case 6:
                return GameObject.Find("fireButton").transform;
            case 7:
                return GameObject.Find("crouchButton").transform;
            case 8:
                return GameObject.Find("addBulletButton").transform;
            case 9:
                // Names with a slash are searched as hierarchy paths, here the buy child of a
                // named board.
                return GameObject.Find("itemChooseBoard_4/buy").transform;
            case 10:
                return GameObject.Find("rightDirection").transform;
            case 11:
                return GameObject.Find("leftDirection").transform;
            case 12:
                return GameObject.Find("itemChooseBoard_2/buy").transform;
            case 13:
                return GameObject.Find("item_2").transform;
            case 14:
                return GameObject.Find("CrouchCrosshair").transform;
            case 15:
                return GameObject.Find("level_2").transform;
            case 16:
                return GameObject.Find("level_3").transform;
            case 17:
                return GameObject.Find("level_4").transform;
            case 18:
                return GameObject.Find("level_5").transform;
            case 19:
                return GameObject.Find("rightButton").transform;
            case 20:
                return GameObject.Find("level_6").transform;
            case 21:
                return GameObject.Find("level_7").transform;
            case 22:
                return GameObject.Find("item_3").transform;
            case 23:
                return GameObject.Find("item_1").transform;
            case 24:
                return GameObject.Find("wp_change_button_1").transform;
            case 25:
                return GameObject.Find("Imagefuc2").transform;
            case 26:
                return GameObject.Find("Imagefuc6").transform;
            case 27:
                return GameObject.Find("Imagefuc2").transform;
            case 28:
                return GameObject.Find("weaponInfoPanel/upgrade").transform;
            case 29:
                return GameObject.Find("BackBtn").transform;
            case 30:
                return GameObject.Find("Icon3").transform;
            case 31:
                return GameObject.FindGameObjectWithTag("AWP_Buy_Icon").transform;
            case 32:
                return GameObject.Find("BackBtn").transform;
            case 33:
                return GameObject.Find("equip_0").transform;
            case 34:
                return GameObject.Find("freeButton").transform;
            case 35:
                return GameObject.Find("BackBtn").transform;
            case 36:
                return GameObject.Find("resultSucessImage/ok").transform;
            case 37:
                return GameObject.Find("resultFailImage/exit").transform;
            case 38:
                return GameObject.Find("shopSure").transform;
            case 39:
                return GameObject.Find("itemChooseBoard_2/buy").transform;
            case 40:
                return GameObject.Find("itemChooseBoard_3/buy").transform;
            case 41:
                return GameObject.Find("itemChooseBoard_1/buy").transform;
            case 42:
                return GameObject.Find("pauseButton").transform;
            case 43:
                return GameObject.Find("resumeGame").transform;
            case 44:
                return GameObject.Find("difficult").transform;
            case 45:
                return GameObject.Find("info/buttonGrid/goldUpgrade").transform;
            case 46:
                return GameObject.Find("aimSwitch").transform;
            case 47:
                return GameObject.Find("BigSkill").transform;
            case 48:
                return GameObject.Find("ReloadSpecialBullet").transform;
            case 49:
                return GameObject.Find("Imagefuc4").transform;
            case 51:
                return GameObject.Find("exitButtonFirst").transform;
            case 52:
                if (GameObject.Find("ImageWep2"))
                    return GameObject.Find("ImageWep2").transform;
                return null;
            case 53:
                if (GameObject.Find("dressButton"))
                    return GameObject.Find("dressButton").transform;
                return null;
            case 54:
                return GameObject.Find("Comfrim").transform;
            case 150:
                return GameObject.Find("gotoStarButton").transform;
            case 151:
                return GameObject.Find("freeButton").transform;
            case 152:
                return GameObject.Find("Imagefuc1").transform;
            case 153:
                return GameObject.Find("equipSingleNormal_0").transform;
            case 154:
                return GameObject.Find("GunSkill").transform;
            case 155:
                return GameObject.Find("nextLevel").transform;
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps the step's camera_object id to the close-up target and returns null when the object is
    /// absent or the id is unlisted, so showCloseUp can fall back to clearing the guiding flag.
    /// </summary>
    public Transform getCloseUpObj()
    {

        switch (guide.Instance().getIntById(m_currentID.ToString(), "camera_object"))
        {
            case 1:
                if (GameObject.Find("grenderGuid"))
                    return GameObject.Find("grenderGuid").transform;
                break;
            case 2:
                // The crate only counts while its SimpleDamage reports it alive; a destroyed crate
                // gives null and no close-up.
                GameObject crate = GameObject.Find("Pf_Crate01_Guide");
                if (crate && crate.GetComponent<SimpleDamage>().isDie() == false)
                    return crate.transform;
                break;
            case 3:
                if (GameObject.Find("sniperGuid"))
                    return GameObject.Find("sniperGuid").transform;
                break;
            case 4:
                if (GameObject.Find("curerGuid"))
                    return GameObject.Find("curerGuid").transform;
                break;
            case 5:
                if (GameObject.Find("rockerGuid"))
                    return GameObject.Find("rockerGuid").transform;
                break;
            case 6:
                if (GameObject.Find("machineGuid"))
                    return GameObject.Find("machineGuid").transform;
                break;
            case 7:
                if (GameObject.Find("bombGuid"))
                    return GameObject.Find("bombGuid").transform;
                break;
            case 8:
                if (GameObject.Find("selfexplosionGuid"))
                    return GameObject.Find("selfexplosionGuid").transform;
                break;
            case 9:
                if (GameObject.Find("throwGuid"))
                    return GameObject.Find("throwGuid").transform;
                break;
            case 10:
                if (GameObject.Find("zombieGuid"))
                    return GameObject.Find("zombieGuid").transform;
                break;
            case 11:
                if (GameObject.Find("hostageGuid"))
                    return GameObject.Find("hostageGuid").transform;
                break;
        }
        return null;
    }


}
