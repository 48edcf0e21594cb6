/*
 * Pulses this Image's alpha between 0 and 1 while the player's HP percentage from hpProgress is
 * under 30. It also pulses for half a second after each PLAYER_HURT event, and otherwise stays
 * transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHurtEffect : MonoBehaviour {

	private bool isPlayHurt;
	private float updateTime;

	Image m_sprite;
	bool m_isShow = false;
	bool m_isShowEffect = false; //是否显示破血效果;
	HPProgressUpdate m_progressScript;
	// Use this for initialization
	void Awake () {
        vp_GlobalEvent.Register(EventName.PLAYER_HURT, ShowEffectSingle);
	}
	
	void Start () {
        m_sprite = transform.GetComponent<Image>();
        m_progressScript = GameObject.Find("hpProgress").GetComponent<HPProgressUpdate>();
	}
   
    void OnDestroy() {
        vp_GlobalEvent.Unregister(EventName.PLAYER_HURT, ShowEffectSingle);
    }

	void FixedUpdate(){
        if (m_progressScript.GetHpPercent() < 30 || m_isShowEffect) {
            showHurtEffect();
        }
        else {

            cancelShowEffect();
            m_sprite.color = new Color(1, 1, 1, 0);
        }
	}

    public void ShowEffectSingle() {
        // A hit during an active flash is ignored, so the half-second window does not get
        // extended.
        if (!m_isShowEffect) {
            m_isShowEffect = true;
            m_sprite.color = new Color(1, 1, 1, 1);
            Invoke("cancelShowEffect",0.5f);
        }
    }
    void cancelShowEffect() {
        m_isShowEffect = false;
    }

	void showHurtEffect(){
        Color temp = m_sprite.color;
        // Lerp clamps its fraction, so after 0.25 s alpha lands exactly on 1 or 0. These checks
        // then reverse the fade direction and restart its timer.
        if (temp.a == 1)
        {
            m_isShow = false;
            updateTime = 0;
        }
        else if (m_sprite.color.a == 0) {
            m_isShow = true;
            updateTime = 0;
        }
        if (!m_isShow)
        {
            updateTime += Time.deltaTime;
            m_sprite.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, updateTime / 0.25f));
        }
        else
        {
            updateTime += Time.deltaTime;
            m_sprite.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, updateTime / 0.25f));
        }
		
	}
}
