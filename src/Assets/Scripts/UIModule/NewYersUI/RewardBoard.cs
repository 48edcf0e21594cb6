/*
 * Builds the list of turn-reward rows. Each time the board is enabled, it takes the reward list
 * from NewYearsMag.GetTrunsPrize and clones the PrizeItem template under Grid once for each reward
 * that has no row yet. Awake also hands this transform to NewYearsMag as m_TurnsAwardParent.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardBoard : MonoBehaviour
{
    //Your private attributes here
    private Transform _transform;

	private Button m_getAwardButtonB;
	private Image m_completeTextI;
	private Image m_uncompleteTextI;
	private GameObject m_grid;
	private GameObject m_prizeItem;
	private List<NewYearsMag.NewYearsTrunReward> m_NewyearsTurnRewardList = new List<NewYearsMag.NewYearsTrunReward>();
	private List<NewYearsTurnItem> m_TurnItemList = new List<NewYearsTurnItem>();

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }

    void OnEnable()
    {
        mReset();
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    /// <summary>
    /// Init this instance. Excute When the component is awake. Please get reference first. Initial after.
    /// </summary>
    void init()
    {
        _transform = transform;
        // These lookups reach into the template row, so this button and these images belong to
        // PrizeItem itself, not to the clones.
        m_getAwardButtonB = _transform.Find("scrollrect/Grid/PrizeItem/GetAwardButton").GetComponent(typeof(Button)) as Button;
        m_completeTextI = _transform.Find("scrollrect/Grid/PrizeItem/CompleteText").GetComponent(typeof(Image)) as Image;
        m_uncompleteTextI = _transform.Find("scrollrect/Grid/PrizeItem/UncompleteText").GetComponent(typeof(Image)) as Image;
		m_grid = _transform.Find ("scrollrect/Grid").gameObject;
		m_prizeItem = _transform.Find ("scrollrect/Grid/PrizeItem").gameObject;
		NewYearsMag.Internals.m_TurnsAwardParent = transform;
	}

    void RegisterAllMessages()
	{
		m_getAwardButtonB.onClick.AddListener(ResponseGetAwardButton);
    }

    void UnregisterAllMessages()
    {
		m_getAwardButtonB.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// Executes the init. Want to execute more specitial init func, just put it here!
    /// </summary>
    void executeInit()
    {
        
    }

	void mReset(){
		m_NewyearsTurnRewardList.Clear ();
		m_NewyearsTurnRewardList = NewYearsMag.Internals.GetTrunsPrize ();
		ResetItem ();
	}
	void ResetItem()
	{
		// Only rows for extra rewards are made: with 5 rewards and 3 rows, two clones bound to
		// entries 3 and 4 are added. Existing rows keep the data they were first given, and no row
		// is removed when the list shrinks.
		int count = m_NewyearsTurnRewardList.Count - m_TurnItemList.Count;
		if (count > 0) {
			int start = m_TurnItemList.Count;
			for (int i = 0; i < count; i++)
			{
				var cell=Instantiate(m_prizeItem) as GameObject;
				cell.transform.SetParent(m_grid.transform);
				cell.SetActive(true);
				// Position and scale are reset after SetParent, so each clone starts at the grid's
				// origin with unit scale.
				cell.transform.localPosition=Vector3.zero;
				cell.transform.localScale=Vector3.one;
				var module = cell.GetComponent(typeof(NewYearsTurnItem)) as NewYearsTurnItem;
				module.zAwake(m_NewyearsTurnRewardList[start + i],start + i);
				m_TurnItemList.Add(module);
			}
		}
	}

	/// <summary>
	/// Response for 领取 button click event
	/// </summary>
	void ResponseGetAwardButton()
	{
		Debug.Log ("OK + m_getAwardButtonB");
	}
}
