/*
 * Builds the level-selection screen: it locates the info-board panels, adds the star-award prefabs
 * under the background, and wires the three difficulty buttons so each saves its mode and then
 * asks LevelManager to apply it. A tutorial hand on two buttons is shown or hidden through the
 * global SET_HAND event, gated by MainUi.isShowHand(). While the canvas is enabled, the
 * MAINMENUBACK event either closes the item-choose panel or leaves the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCanvasManager : MonoBehaviour {
	private GameObject m_itemChoose;
	private GameObject m_levelInfo;
	private GameObject m_unLockInfo;
    private GameObject m_startFight;

    public static bool m_isShowHand = false;
    private GameObject[] m_handObj;

    private Button m_simpleMode;
    private Button m_difficultMode;
    private Button m_hellMode;

    private LevelManager levelManager;

    void Awake()
    {
        m_itemChoose = transform.Find("background/infoBoard/itemChoose").gameObject;        // 突破界面
        m_levelInfo = transform.Find("background/infoBoard/info").gameObject;                  // 关卡信息界面
        m_unLockInfo = transform.Find("background/infoBoard/unlockInfo").gameObject;            // 解锁信息界面
        m_startFight = transform.Find("background/infoBoard/itemBattleButton").gameObject;     // 出阵开战界面

        var mainParent = transform.FindChild("background");
        var starAward = Instantiate(Resources.Load<GameObject>("mainUI/StarAward"), Vector3.zero, Quaternion.identity);
        starAward.name = "StarAward";
        // Passing false to SetParent keeps the prefab's local values, so the anchored position set
        // below is taken relative to the background.
        starAward.transform.SetParent(mainParent, false);
        starAward.transform.localScale = Vector3.one;
        var starAwardTran = (RectTransform)starAward.transform;
        starAwardTran.anchoredPosition3D = new Vector3(167, 72, 0);

        var starAwardPg = Instantiate(Resources.Load<GameObject>("mainUI/StarAwardPg"), Vector3.zero, Quaternion.identity);
        starAwardPg.name = "StarAwardPg";
        starAwardPg.transform.SetParent(mainParent, false);
        starAwardPg.transform.localScale = Vector3.one;
        var starAwardPgTran = (RectTransform)starAwardPg.transform;
        starAwardPgTran.anchoredPosition3D = new Vector3(3, -1, 0);

        // Index 0 is the hand on the battle button and index 1 is the hand on battle start;
        // setShowHand toggles both together.
        m_handObj = new GameObject[2];
        m_handObj[0] = transform.Find("background/infoBoard/itemBattleButton/itemBattleHand").gameObject;
        m_handObj[1] = transform.Find("background/infoBoard/battleStart/battleHand").gameObject;

        vp_GlobalEvent<bool>.Register(EventName.SET_HAND, setShowHand);

        m_simpleMode = transform.Find("background/difficultyManager/simple")
        .GetComponent<Button>();
        m_difficultMode = transform.Find("background/difficultyManager/difficult")
          .GetComponent<Button>();
        m_hellMode = transform.Find("background/difficultyManager/hell")
           .GetComponent<Button>();

        // The click handlers read levelManager only when clicked, so assigning it after they are
        // added still works once Awake has finished.
        m_simpleMode.onClick.AddListener(() =>
        {
            SaveManager.Instance.SaveLevelMode((int)(LevelManager.LEVEL_MODE.Simple));
            levelManager.SetDifficulty();
        });
        m_difficultMode.onClick.AddListener(() =>
        {
            SaveManager.Instance.SaveLevelMode((int)(LevelManager.LEVEL_MODE.Difficult));
            levelManager.SetDifficulty();
        });
        m_hellMode.onClick.AddListener(() =>
        {
            SaveManager.Instance.SaveLevelMode((int)(LevelManager.LEVEL_MODE.Hell));
            levelManager.SetDifficulty();
        });

        levelManager = transform.GetComponent<LevelManager>();

        showHand002();
    }

    public void showHand002()
    {
        setShowHand(MainUi.isShowHand());
    }


   /// <summary>
   /// Showing is allowed only while MainUi.isShowHand() is true, but hiding always goes through.
   /// For example, if MainUi returns false and isShow is true, the method returns early and
   /// m_isShowHand keeps its old value.
   /// </summary>
   public void setShowHand(bool isShow)
    {
        if (!MainUi.isShowHand())
        {
            if (isShow)
            {
                return;
            }
        }
        // This field is static, so every instance and other classes see the latest value.
        m_isShowHand = isShow;
        // Skips the toggle if this is called before Awake has filled the array.
        if(m_handObj!=null)
        {
            m_handObj[0].SetActive(isShow);
            m_handObj[1].SetActive(isShow);
        }
    }

    void OnEnable()
    {
        // Back is handled only while the canvas is active, and the hands are synced with MainUi
        // again on each enable.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFormLevel);

        showHand002();
     
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFormLevel);
    }

    void OnDestroy()
    {
        // SET_HAND stays registered while the canvas is disabled, so hand state still updates
        // then.
        vp_GlobalEvent<bool>.Unregister(EventName.SET_HAND, setShowHand);
    }

    /// <summary>
    /// 关卡界面的返回
    /// </summary>
    void backFormLevel()
    {
        // If the item-choose panel is open, this returns to the level info view; otherwise it
        // leaves the level screen.
        if (m_itemChoose.activeSelf)
        {
            m_levelInfo.SetActive(true);
            m_unLockInfo.SetActive(true);
            m_itemChoose.SetActive(false);
            m_startFight.SetActive(false);
        }
        else
        {
            MainFunc.back();
        }
    }

    /// <summary>
    /// 按照按钮的返回
    /// </summary>
    public void ItemChooseReturn()
    {
        // Unlike backFormLevel, this does nothing when the item-choose panel is already closed.
        if (m_itemChoose.activeSelf)
        {
            m_levelInfo.SetActive(true);
            m_unLockInfo.SetActive(true);
            m_itemChoose.SetActive(false);
            m_startFight.SetActive(false);
        }
    }
}
