/*
 * Shows or hides a guide hand over the next-level button. It forwards the button's click to the
 * guide system, then refreshes the next-level board with the upcoming level number.
 */
using UnityEngine;

public class NextLevelManager : MonoBehaviour
{
	private bool m_isShowHand;

	public GameObject m_handObj;

	private void Awake()
	{
		this.m_handObj = base.transform.Find("battleHand").gameObject;
	}

	public void RefreshNextLeve()
	{
		vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "nextLevel");
		base.transform.parent.parent.Find("nextLevelBoard").GetComponent<InfoBoardManager>().RefreshInfo((int)GlobalLevelData.Instance.nextLevelNum);
	}

	private void OnEnable()
	{
		// Only levels 1 and 4 schedule the hand, 4.5 seconds after enabling. showHand002 then asks
		// MainUiControl whether it may appear.
		if ((int)GlobalLevelData.Instance.levelNum == 1 || (int)GlobalLevelData.Instance.levelNum == 4)
		{
			TimerUtil.In(4.5f, () => this.showHand002());
		}
	}

	public void showHand002()
	{
		this.m_isShowHand = MainUiControl.isShowHand();
		if (this.m_handObj != null)
		{
			this.m_handObj.SetActive(this.m_isShowHand);
		}
	}

	public void setShowHand(bool isShow)
	{
		// A request to show is dropped when MainUiControl disallows the hand; hiding is always
		// applied.
		if (!MainUiControl.isShowHand() && isShow)
		{
			return;
		}
		this.m_isShowHand = isShow;
		if (this.m_handObj != null)
		{
			this.m_handObj.SetActive(isShow);
		}
	}
}
