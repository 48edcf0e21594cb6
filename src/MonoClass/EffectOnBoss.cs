/*
 * Keeps one hidden instance of each boss effect listed in EnemyEffectSheet.BossEffctSheet under
 * this object and shows them on request. Awake instantiates every entry from Resources by its Path
 * and stores it by Id, and SetEff and GetEff find effects by that Id. The public methods switch an
 * effect on and pass a callback to TimerUtil.In that switches it off after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class EffectOnBoss : MonoBehaviour
{
    private IDictionary<string, GameObject> m_effect = new Dictionary<string, GameObject>();


    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        var bossEffects = EnemyEffectSheet.BossEffctSheet;
        for (int i = 0; i < bossEffects.Count; i++)
        {
            GameObject eff;
            var effeitem = bossEffects[i];
            eff = Instantiate(Resources.Load(effeitem.Path)) as GameObject;
            eff.transform.SetParent(transform);
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localRotation = Quaternion.identity;
            eff.SetActive(false);
            // Dictionary.Add throws on a repeated key, so the sheet's Ids must be unique.
            m_effect.Add(bossEffects[i].Id, eff);
        }
    }

    /// <summary>
    /// Returns false without changing anything when the Id is not stored, and the public methods
    /// then skip their follow-up work.
    /// </summary>
    private bool SetEff(string id, bool ctl)
    {
        GameObject eff;
        var flg = m_effect.TryGetValue(id, out eff);
        if (flg)
        {
            eff.SetActive(ctl);
            return true;
        }
        return false;
    }

    private GameObject GetEff(string id)
    {
        GameObject eff;
        m_effect.TryGetValue(id, out eff);
        return eff;
    }

    public void EnterWarn(Transform target)
    {
        if (SetEff("warn", true))
        {
            var eff = GetEff("warn");
            eff.transform.LookAt(target);
            TimerUtil.In(2f, DestroyWarn);
        }
    }

    public void ShowWarn(Vector3 direction)
    {
        if (SetEff("warn", true))
        {
            var eff = GetEff("warn");
            // Looking at its own position plus the direction makes the effect face along that
            // direction rather than toward a point.
            eff.transform.LookAt(eff.transform.position + direction);
            TimerUtil.In(2f, DestroyWarn);
        }
    }

    private void DestroyWarn()
    {
        SetEff("warn", false);
    }

    public void PlayEffect(string id, float detime)
    {
        if (SetEff(id, true))
        {
            // The Id is passed through as an object and turned back into a string in DeEffect.
            TimerUtil.In(detime, DeEffect, id);
        }
    }

    private void DeEffect(object obj)
    {
        var id = obj.ToString();
        SetEff(id, false);
    }
}
