/*
 * Shows one reward item per SaveManager online state, cloned from a hidden template into a grid,
 * with rewards from the online_time_reward table. Items refresh on each enable and about once a
 * second in Update, given their condition minus the current online time.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineUI : MonoBehaviour {

    private ActivityItem m_item;

    private Button m_closeButton;

    private int[] m_rewardsArray;

    private GridLayoutGroup m_grid;

    private ActivityItem[] m_itemArray;

    private GameObject go;

    private float m_beginTime;

    private float m_intervalTime = 0.99f;

    void Awake()
    {
        SaveManager.Instance.SaveOnlineData();
        SaveManager.Instance.LoadOnlineData();

        m_item = transform.Find("ActivityItem").GetComponent<ActivityItem>();

        m_item.gameObject.SetActive(false);

        m_grid = transform.Find("scrollrect/grid").GetComponent<GridLayoutGroup>();

        m_closeButton = transform.Find("CloseBtn").GetComponent<Button>();

        m_rewardsArray = new int[online_time_reward.Instance().num()];

        // Table ids are 1-based strings, so id i fills slot i - 1.
        for(int i = 1 ; i <= m_rewardsArray.Length ; i++)
        {
            m_rewardsArray[i - 1] = online_time_reward.Instance().getIntById(i.ToString(), "reward_ID");
        }

        m_itemArray = new ActivityItem[SaveManager.Instance.OnlineStates.Length];

        // Uses the same i for m_rewardsArray, so the table needs at least as many rows as
        // OnlineStates has entries.
        for (int i = 0; i < m_itemArray.Length; i++)
        {
            m_itemArray[i] = CreateItem();
            m_itemArray[i].CreateAward(m_rewardsArray[i]);
        }
    }

    ActivityItem CreateItem()
    {
        go = Instantiate(m_item.gameObject) as GameObject;
        go.SetActive(true);
        // SetParent keeps the world position by default, so the local transform is reset
        // afterwards to seat the clone in the grid.
        go.transform.SetParent(m_grid.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;

        ActivityItem activity = go.GetComponent<ActivityItem>();

        return activity;
    }

    void OnEnable()
    {
        m_beginTime = MainUiControl.m_beginTime;

        // Added on enable and cleared on disable, so reopening the panel never stacks listeners.
        m_closeButton.onClick.AddListener(CloseUI);

        for (int i = 0; i < m_itemArray.Length; i++)
        {
            m_itemArray[i].UpdateUI(SaveManager.Instance.OnlineStates[i], i);
        }
    }

    void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();
    }

    void CloseUI()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        gameObject.SetActive(false);
    }

    void Update()
    {
        m_beginTime += Time.deltaTime;

        if(m_beginTime > m_intervalTime)
        {
            // Reset to 0 instead of reduced by the interval, so leftover time is dropped; with
            // 0.016-second frames a tick comes every 62 frames.
            m_beginTime = 0;

            for (int i = 0; i < m_itemArray.Length; i++)
            {
                m_itemArray[i].UpdateTime(SaveManager.Instance.m_onlineCondition[i] - SaveManager.Instance.OnlineTime);

                m_itemArray[i].UpdateUI(SaveManager.Instance.OnlineStates[i], i);
            }
        }
    }
}
