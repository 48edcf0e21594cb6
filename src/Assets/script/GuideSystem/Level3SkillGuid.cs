/*
 * Shows a one-time guide overlay for a skill button: on GUIDSKILL it pauses the game and moves the
 * named button from the "joyStickControl" object onto the guide panel, so it sits with the guide
 * text. On RELEASSKILL it puts the button back under its old parent, resumes the game and destroys
 * the overlay. SendSkill relies on GuidSkill having run first, because that is where m_b and
 * m_oldp are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3SkillGuid : MonoBehaviour
{
    private GameObject m_guid;
    private Transform m_guidsys;
    private Text m_text;
    private Transform m_oldp;
    private Transform m_b;

	void Awake () 
    {
        // The guide canvas is created hidden here and only shown by GuidSkill, so the text
        // component can be cached before any event arrives.
        m_guid = Instantiate(Resources.Load("battleui/GuideCanvas")) as GameObject;
        m_guidsys = m_guid.transform.Find("guideSystem");
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("guideSystem/normalSmallBoard_4/boardText").GetComponent<Text>();
        vp_GlobalEvent<string>.Register(EventName.GUIDSKILL, GuidSkill);
        vp_GlobalEvent.Register(EventName.RELEASSKILL, SendSkill);
	}

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, SendSkill);
        vp_GlobalEvent<string>.Unregister(EventName.GUIDSKILL, GuidSkill);
    }
    private void GuidSkill(string s)
    {
        GameObject ef = GameObject.Find("joyStickControl");
        Transform trans = ef.transform.Find(s);
        trans.gameObject.SetActive(true);

        m_b = trans;

        PauseGameManager.Instance().PauseGame();

        m_oldp = trans.parent;
        // Passing false keeps the button's local layout values, so it takes its place inside the
        // guide panel instead of keeping its world position.
        trans.SetParent(m_guidsys, false);

        m_text.text = "体验下全屏轰炸吧！";
        m_guid.SetActive(true);
    }
    private void SendSkill()
    {
        m_b.SetParent(m_oldp, false);
        PauseGameManager.Instance().ResumeGame();

        Destroy(m_guid);
    }
}
