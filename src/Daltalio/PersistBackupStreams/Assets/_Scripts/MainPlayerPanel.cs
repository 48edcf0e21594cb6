/*
 * Shows the selected hero's model in the UI. At start it loads the role saved in SaveManager, and
 * afterwards it reloads whenever the character-change event fires. ChangeRole stores the role id
 * and layout flag, then asks a ResourcesMgr to load the prefab. The load callback passes the
 * prefab to ShowPlayer, which replaces the old instance and places the new one with those stored
 * values.
 */
using UnityEngine;
using TUTU;
using System;

public class MainPlayerPanel : MonoBehaviour {

    GameObject m_MainPlayer;
    ResourceRequest m_request;
    bool m_Load;
    int _role_id;

    Vector3 m_showPos;
    Vector3 m_showScale;
    Vector3 m_originScale;
    private GameObject m_FillLght;
    private Light m_DightLight_1;//第一组方向灯
    
    private bool m_origin = true;

    void Awake () 
    {
        m_showPos = new Vector3(-230f, -380f, 691f);
        m_showScale = new Vector3(360f, 360f, 360f);
        m_originScale = new Vector3(700f, 700f, 700f);

		// Registered in Awake and unregistered in OnDestroy, so the handler never outlives this
		// panel.
		vp_GlobalEvent<int,bool>.Register(EventName.CHANG_CHARACTER, ChangeRole);
        m_FillLght = transform.Find("FillLght").gameObject;
    }

	void OnDestroy()
    {
		vp_GlobalEvent<int,bool>.Unregister(EventName.CHANG_CHARACTER, ChangeRole);
	}

    void Start()
    {
        ChangeDefault();
    }

    void ChangeDefault()
    {
        int currenthero = SaveManager.Instance.LoadRole();
        ChangeRole(currenthero);
        
    }

    private void ChangeRole(int c, bool origin = true)
    {
        // Stored in fields because ShowPlayer runs later from the load callback and needs them
        // there.
        m_origin = origin;
        _role_id = c;
        string resoucePath = HeroData.GetHeroResourceId(_role_id);

        ResourcesMgr loader = gameObject.GetComponent<ResourcesMgr>();

        if (loader == null)
        {
            loader = gameObject.AddComponent<ResourcesMgr>();
        }

        // The fill light is on only for resource id "4".
        if (resoucePath == "4")
        {
            m_FillLght.SetActive(true);
        }
        else
        {
            m_FillLght.SetActive(false);
        }

        // For resource id "4" the path becomes "actor/player/Player@UIPlayer_4_low".
        loader.LoadSyn("actor/player/Player@UIPlayer_" + resoucePath + "_low", Loadsuccess);


        
    }
	

    private void Loadsuccess(System.Object _target)
    {
        ShowPlayer((GameObject)_target);
    }


    private void ShowPlayer(GameObject _target)
    {
        // The previous model is destroyed before the new one replaces it, so only one model is
        // shown.
        if (m_MainPlayer != null)
        {
            Destroy(m_MainPlayer);
            m_MainPlayer = null;
        }

        m_MainPlayer = _target;

        if (m_MainPlayer != null)
        {
            // The loaded asset itself is not placed. A copy is instantiated under this panel.
            m_MainPlayer = Instantiate(m_MainPlayer) as GameObject;
            m_MainPlayer.transform.SetParent(transform);
            m_MainPlayer.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            // Normally origin selects the hero's own position at scale 700, otherwise the show
            // position at 360. The exit-to-equip flag forces the show layout once and then clears
            // itself.
            if (!GlobalData.m_exitToEquip)
            {
                m_MainPlayer.transform.localPosition = m_origin ? HeroData.GetHeroLocalPos(_role_id) : m_showPos;
                m_MainPlayer.transform.localScale = m_origin ? m_originScale : m_showScale;
            }
            else
            {
                m_MainPlayer.transform.localPosition = new Vector3(-230f, -380f, 691f);
                m_MainPlayer.transform.localScale = Vector3.one * 360f;
                GlobalData.m_exitToEquip = false;
            }
         }
    }
}
