/*
 * Renders one income sector of the finance panel from a FinancialInfo: the current and next rate
 * and cap, plus a bar and text for the stored value against the cap.
 */
using UnityEngine;
using pvp;

public class BaseFinanceItem : MonoBehaviour {
	private UnityEngine.UI.Text m_curLevelText;
	private UnityEngine.UI.Text m_nextLevelText;
	private UnityEngine.UI.Text m_expText;
	private UnityEngine.UI.Image m_expImage;

	// Use this for initialization
	void Awake () {
		m_curLevelText = transform.Find ("CurLevel").GetComponent<UnityEngine.UI.Text> ();
		m_nextLevelText = transform.Find ("NextLevel").GetComponent<UnityEngine.UI.Text> ();
		m_expText = transform.Find ("BaseExpBoard/Exp").GetComponent<UnityEngine.UI.Text> ();
		m_expImage = transform.Find ("BaseExpBoard/BaseExp").GetComponent<UnityEngine.UI.Image> ();
	}
	
	public void RefreshData(FinancialInfo _info) {
		// RefreshData can be called before this object's Awake has run, so the child lookups are
		// done on demand here.
		if (m_expImage == null) {
			Awake();
		}
		string unitText = string.Empty;
		string unitText1 = string.Empty;
		switch (_info.type) {
			case 1:
				unitText = "gold";
				unitText1 = "黄金";
				break;
			case 2:
				unitText = "diamond";
				unitText1 = "钻石";
				break;
			case 3:
				unitText = "honor";
				unitText1 = "荣誉币";
				break;
			default:
				break;
		}

		// A next cap of zero hides the next-level line.
		if (_info.next_max == 0) {
			m_nextLevelText.gameObject.SetActive(false);
		}

		// unitText1 is spliced into the format string, so type 2 with speed 5 and cap 100 reads
		// 当前：5钻石/小时，上限：100钻石.
		m_curLevelText.text = string.Format ("当前：{0}"+ unitText1 +"/小时，上限：{1}"+ unitText1, _info.cur_speed, _info.cur_max);
		m_nextLevelText.text = string.Format ("下级：{0}"+ unitText1 +"/小时，上限：{1}"+ unitText1, _info.next_speed, _info.next_max);
		m_expText.text = string.Format ("{0}/{1}", _info.cur_value, _info.cur_max);
		// The fill is the stored value over the cap; for example, 30 of 120 gives 0.25. A cap of
		// zero makes the float division yield NaN or infinity instead of throwing.
		m_expImage.fillAmount = (float)_info.cur_value / (float)_info.cur_max;
	}
	
}
