/*
 * Spawns a coin or diamond effect above this object whenever a GOLDEFFECTCREATE event carrying an
 * amount is sent to it. The handler is registered in Awake and removed in OnDestroy, so events
 * only reach live objects.
 */
using UnityEngine;

/// <summary>
/// 金币役 挂载在目标上
/// </summary>
public class GoldTarget : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        vp_TargetEvent<int>.Register(this.gameObject, EventName.GOLDEFFECTCREATE, GoldEffectCreate);
	}

    void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(this.gameObject, EventName.GOLDEFFECTCREATE, GoldEffectCreate);
    }

	void Start () {
	}
	
    public virtual void GoldEffectCreate(int _num)
    {
        if (!gameObject || !enabled || !gameObject.activeSelf)
        {
            return;
        }
        Create(_num);
    }

    void Create(int _num)
    {
        GameObject goldEffect;
        string EffectPath = ResoucesLoading.GoldEffect3D;
        if (GoldenStatic.m_curModeType == EN_MODETYPE.E_Golden2)
        {
            EffectPath = ResoucesLoading.DiamondEffect3D;
        }
        goldEffect = ResoucesLoading.Instance.Instantiate(EffectPath,
            gameObject.transform.position + gameObject.transform.up * 1.5f, gameObject.transform.rotation);
        // The amount reaches the new effect before Init runs. DontRequireReceiver keeps the send
        // from failing when nothing listens.
        vp_TargetEvent<int>.Send(goldEffect, EventName.SETDATA, _num, vp_TargetEventOptions.DontRequireReceiver);
        GoldEffedtIn3D gold = goldEffect.GetComponent<GoldEffedtIn3D>() as GoldEffedtIn3D;
        gold.Init();
    }
}
