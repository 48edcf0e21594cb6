/*
 * Drives a 3D gold-drop effect. Init shows the object and plays one of two landing sounds at
 * random. After half a second it spawns a matching 2D gold or diamond effect on the joystick UI at
 * the same screen spot, and after one second it returns itself to ResoucesLoading. The amount
 * passed on arrives through the SETDATA event registered in Awake, so it must come before Play2D
 * runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoldEffedtIn3D : MonoBehaviour
{
    private GameObject m_gameObject;
    private int m_num;

    void Awake()
    {
        m_gameObject = gameObject;
        // Paired with the Unregister in OnDestroy.
        vp_TargetEvent<int>.Register(this.gameObject, EventName.SETDATA, SetData);
    }

    void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(this.gameObject, EventName.SETDATA, SetData);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        m_gameObject.SetActive(true);

        //添加放落地声音
        float mRandom = Random.Range(0.00f, 100f);
        if (mRandom < 50.0f)
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02",audio);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01",audio);
        }

        TimerUtil.In(0.5f, Play2D);

        TimerUtil.In(1.0f, RemoveSelf);
    }

    void SetData(int _num)
    {
        m_num = _num;
    }

    void RemoveSelf()
    {
        ResoucesLoading.Instance.Remove(gameObject.transform);
    }

    void Play2D()
    {
        GameObject go = null;
        // Golden2 spawns a diamond effect; every other mode spawns gold.
        if (GoldenStatic.m_curModeType == EN_MODETYPE.E_Golden2)
        {
            go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DiamondEffect2D);
        }
        else
        {
            go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GoldEffect2D);
        }

        go.transform.position = gameObject.transform.position + transform.up*15;

        go.transform.rotation = gameObject.transform.rotation;

        go.transform.SetParent(BattleUIManager.Instance.GetJoystick().transform);

        go.transform.localScale = Vector3.one;

        Transform tt=vp_GlobalEventReturn<Transform>.Send(EventName.BATTLEGROUNDCENTER);

        Vector3 pp = this.transform.position;

        // Lowers the point to the battleground centre's height, maps it to screen space through
        // the main camera, then back into UI space through the joystick camera with z set to 0.
        pp.y = tt.position.y;

        Vector3 pos = Camera.main.WorldToScreenPoint(pp);

        Vector3 pos2 = BattleUIManager.Instance.GetJoystickCamera().ScreenToWorldPoint(pos);

        pos2.z = 0;

        go.transform.position = pos2;

        // DontRequireReceiver lets the send go through even if the spawned object has no listener.
        vp_TargetEvent<int>.Send(go, EventName.SETDATA, m_num, vp_TargetEventOptions.DontRequireReceiver);

        GoldEffectIn2D goldEffect = go.GetComponent<GoldEffectIn2D>();

        goldEffect.Init();
    }
}
