/*
 * Level-up popup. On Start it plays a sound and an effect, then shows the player's old and new
 * level with the hit points, defense and speed for each, taken from the hero data for those two
 * levels. The old level comes from PopUiManager.m_exeLv, which is then set to the current level.
 * RemoveSelf closes the popup through PopUiManager and sends a guide event.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayLvUp : MonoBehaviour
{
    private Text m_bmAftLv;
    private Text m_bmBefLv;
    private Text m_hpBef;
    private Text m_hpAft;
    private Text m_defenseBef;
    private Text m_defenseAft;
    private Text m_moveBef;
    private Text m_moveAft;
    private Text m_EnergyBef;
    private Text m_EnergyAft;
    private GameObject m_lvupEffect;
    [SerializeField]
    private GameObject m_effect;

    void Awake()
    {
        m_bmAftLv = transform.Find("lvUpBg/lvUpMatel/bmAfterLvup").GetComponent<Text>();
        m_bmBefLv = transform.Find("lvUpBg/lvUpMatel/bmBeforeLvup").GetComponent<Text>();

        m_hpBef = transform.Find("lvUpBg/lvUpInfoBg/hpbeforfText").GetComponent<Text>();
        m_hpAft = transform.Find("lvUpBg/lvUpInfoBg/hpafterText").GetComponent<Text>();

        m_defenseBef = transform.Find("lvUpBg/lvUpInfoBg/defensebeforfText").GetComponent<Text>();
        m_defenseAft = transform.Find("lvUpBg/lvUpInfoBg/defenseafterText").GetComponent<Text>();

        m_moveBef = transform.Find("lvUpBg/lvUpInfoBg/movebeforfText").GetComponent<Text>();
        m_moveAft = transform.Find("lvUpBg/lvUpInfoBg/moveafterText").GetComponent<Text>();

        m_EnergyBef = transform.Find("lvUpBg/lvUpInfoBg/itemUp/energybeforfText").GetComponent<Text>();
        m_EnergyAft = transform.Find("lvUpBg/lvUpInfoBg/itemUp/energyafterText").GetComponent<Text>();
        m_lvupEffect = Instantiate(m_effect) as GameObject;
        // With worldPositionStays false, SetParent keeps this unparented position as the local
        // one, so the effect sits at (17, -323) inside the popup.
        m_lvupEffect.transform.position = new Vector3(17, -323, 0);
        m_lvupEffect.transform.SetParent(transform, false); 
    }

    void Start()
    {
        AudioMusicManager.PlayEffectByID("UI_levelup_hero");
        int lv = (int)PlayerDataManager.GetInstance().P_playerData.m_level;
        // The level stored by the previous popup; it is overwritten next so the following level-up
        // compares against this one.
        int befLv = PopUiManager.GetInstance().m_exeLv;
        PopUiManager.GetInstance().m_exeLv = (int)PlayerDataManager.GetInstance().P_playerData.m_level;

        m_bmBefLv.text = befLv.ToString();
        m_bmAftLv.text = lv.ToString();
        HeroData heroData = PlayerDataManager.GetInstance().GetHeroDataByLevel(lv);

        m_hpAft.text = heroData.hero_total_HP.ToString();
        // Defense is cut to a whole number toward zero, so 12.7 shows as 12.
        m_defenseAft.text = ((int)(float)heroData.hero_total_def).ToString();
        m_moveAft.text = heroData.hero_total_speed.ToString();

        HeroData heroBefDataByLv = PlayerDataManager.GetInstance().GetHeroDataByLevel(befLv);

        m_hpBef.text = heroBefDataByLv.hero_total_HP.ToString();
        m_defenseBef.text = ((int)(float)heroBefDataByLv.hero_total_def).ToString();
        m_moveBef.text = heroBefDataByLv.hero_total_speed.ToString();
        m_lvupEffect.GetComponent<ParticleSystem>().Play();
    }

    void Update()
    {

    }
    public void RemoveSelf()
    {
        // The popup is registered by its parent object, so that object is what gets removed.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "levelEnd");
    }
}
