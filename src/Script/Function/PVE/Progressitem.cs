/*
 * A single progress marker on the PVE map. Markers with an even threshold (_cutProgress) are boss
 * reward boxes; odd ones hide their box and name. init, which PVECanvas calls, sets the look from
 * overall progress and the claimed state. Receive claims the reward or shows a not-yet-reached
 * popup through the root PVECanvas.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class Progressitem : MonoBehaviour
{
    private Image m_box;
    private Image m_ico;
    private Text m_name;
    private Button m_button;
    private Transform m_eff;
    public int _cutProgress;
    private PVECanvas m_PVECanvas;
    private ObscuredBool m_isAwake =false;
    private ObscuredInt m_progress = 0;
	/// <summary>
	/// Lazy setup guarded by m_isAwake, run by whichever of OnEnable or init comes first, because
	/// PVECanvas may call init before this object is enabled.
	/// </summary>
	void zAwake ()
	{
		m_isAwake = true;
		m_box = transform.Find("box").GetComponent<Image>();
		m_ico = transform.Find("ico").GetComponent<Image>();
		m_name = transform.Find("name").GetComponent<Text>();
		m_name.gameObject.SetActive(false);
		m_button = transform.GetComponent<Button>();
		m_eff = transform.Find("box/ef_baoxiang_texiao").GetComponent<Transform>();
		// Requires PVECanvas to sit on the root object of this hierarchy.
		m_PVECanvas = transform.root.GetComponent<PVECanvas>();
	}
    void OnEnable()
    {
        if(false == m_isAwake)
        {
            zAwake();
        }
        m_button.onClick.AddListener(Receive);
    }

    void OnDisable()
    {
        m_button.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// For example, with _cutProgress 4 and progress 5, the box is reached. If its reward is
    /// unclaimed, it shows the glow and a clickable button. If it is claimed, the finished sprite
    /// shows and the button is disabled. At progress 3 the icon stays and the button stays
    /// clickable, so clicking shows the not-achieved popup.
    /// </summary>
    public void init(int _progress)
    {
        if(false == m_isAwake)
        {
            zAwake();
        }
        m_progress = _progress;
        if (_cutProgress <= _progress)
        {
            m_ico.gameObject.SetActive(false);
           
        }
        else
        {
            m_box.sprite = IconManager.Instance.GetSpriteByImgName("att_add_unGet_light");
            m_ico.gameObject.SetActive(true);
        }
        m_eff.gameObject.SetActive(false);
        if (_cutProgress % 2 == 0)
        {
            m_box.gameObject.SetActive(true);
            m_name.text = "BOSS";
            if (_cutProgress <= _progress)
            {
                if ( PveManager.Instance.IsProgressReward(_cutProgress))
                {
                    m_button.enabled = false;
                    m_box.sprite = IconManager.Instance.GetSpriteByImgName("att_add_GetFinish_light");
                }
                else
                {
                    m_box.sprite = IconManager.Instance.GetSpriteByImgName("att_add_unGet_light");
                    m_button.enabled = true;
                    m_eff.gameObject.SetActive(true);
                }
            }
            else
            {
                m_button.enabled = true;
            }
        }
        else
        {
            m_name.gameObject.SetActive(false);
            m_box.gameObject.SetActive(false);
            m_button.enabled = false;
        }
    }

    /// <summary>
    /// The amount key uses half the threshold, so threshold 4 reads "boss_2_first". The claim is
    /// recorded and PVEREFRESH is sent before the debris is added. AwardBorder then ends with its
    /// own DebrisRefresh, which shows the new count.
    /// </summary>
    void Receive()
    {
        string debrisId = pve_level_mode.Instance().getById(PveManager.Instance.GetModeId(), "reward");
      int num =   pve_level_mode.Instance().getIntById(PveManager.Instance.GetModeId(), string.Format("boss_{0}_first", _cutProgress / 2));
        if (_cutProgress <=m_progress)
        {
            PveManager.Instance.SetProgressReward(_cutProgress);
            vp_GlobalEvent.Send(EventName.PVEREFRESH);
           PveManager.Instance.AddDebris(int.Parse(debrisId), num);
            m_PVECanvas.AwardBorder(true, 1, debrisId,num);
        }
        else
        {
            m_PVECanvas.AwardBorder(false, 1, debrisId,num);
        }
    }
}
