/*
 * Holds a seven-day award board. Awake collects the award cells under the board and the two claim
 * buttons. The setters index the cell array by the day enum, so day One maps to the first cell
 * found. OnUIDestroy lets an owner react when this object is destroyed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIValentine : MonoBehaviour {
    /** 情人节活动信息 */
    private UIValentineAward[] awardArray;

    [HideInInspector]
    public Button btnGetAwardYellow;
    /**领取奖励*/
    [HideInInspector]
    public Button btnGetAwardGray;

    /**UI关闭时**/
    public Action OnUIDestroy;

    /// <summary>
    /// Values 0 to 6 are used directly as array indices, so a day past the number of cells found
    /// throws IndexOutOfRangeException.
    /// </summary>
    public enum EN_VALENTINEDAY
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven
    }

	void Awake () 
    {
        // GetComponentsInChildren returns cells in hierarchy order, which sets which cell each day
        // maps to.
        awardArray = transform.Find("Canvas/Board/award").GetComponentsInChildren<UIValentineAward>();
        btnGetAwardYellow = transform.Find("Canvas/Board/getAward").GetComponent<Button>();
        btnGetAwardGray = transform.Find("Canvas/Board/getAward_gray").GetComponent<Button>();
	}

    public int GetItemCount()
    {
        return awardArray.Length;
    }

    public void SetAwardByDay(UIValentine.EN_VALENTINEDAY day, string picName, string awardName)
    {
        SetAwardPicByDay(day, picName);
        SetAwardNameByDay(day, awardName);
    }

    public void SetAwardPicByDay(UIValentine.EN_VALENTINEDAY day, string picName)
    {
        awardArray[(int)day].SetIcon(picName);
    }
    public void SetAwardNameByDay(UIValentine.EN_VALENTINEDAY day, string awardName)
    {
        awardArray[(int)day].SetName(awardName);
    }

    public void SetAwardState(UIValentine.EN_VALENTINEDAY day, bool finish)
    {
        awardArray[(int)day].FinishShow(finish);
    }

    void OnDestroy()
    {
       
	    // The owner's callback is optional, so it runs only if one was assigned.
	    if (OnUIDestroy != null)
	        OnUIDestroy();
            
         
    }
}
