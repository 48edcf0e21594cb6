/*
 * Spawns every effect in EnemyEffectSheet.EnemyEffctSheet as a hidden child of this enemy at
 * Awake, indexed by Id. Handles ENEMY_EFFECT_INVICCIBLE events on this transform by setting an
 * enemy's state and toggling the "wudi" effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class EffectOnEnemy : MonoBehaviour
{
    private IDictionary<string, GameObject> m_effect = new Dictionary<string, GameObject>();


    private void Awake()
    {
        //  2017/4/28 17:57:26 改为怪物事件
         vp_TargetEvent<EnemyModel, int>.Register(transform, EventName.ENEMY_EFFECT_INVICCIBLE, SetInVicciBle);
        Init();
    }

    private void OnDestroy()
    {
        vp_TargetEvent<EnemyModel, int>.Unregister(transform, EventName.ENEMY_EFFECT_INVICCIBLE, SetInVicciBle);
    }

    private void Init()
    {
        var enemyEffects = EnemyEffectSheet.EnemyEffctSheet;
        for (int i = 0; i < enemyEffects.Count; i++)
        {
            GameObject eff;
            var effeitem = enemyEffects[i];
            // Paths load through Resources.Load, so each must name an asset under a Resources
            // folder; the clone is then renamed to its Id.
            eff = Instantiate(Resources.Load(effeitem.Path)) as GameObject;
            eff.AddComponent<InviccibleEffect>();
            eff.transform.SetParent(transform);
            eff.transform.name = enemyEffects[i].Id;
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localRotation = Quaternion.identity;
            eff.SetActive(false);
            // Dictionary.Add throws on a repeated Id, so the sheet's Ids must be unique.
            m_effect.Add(enemyEffects[i].Id, eff);
        }
    }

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


    /// <summary>
    /// Writes the state to the enemy passed in, which need not own this component; State 1 shows
    /// the effect and any other value hides it.
    /// </summary>
    private void SetInVicciBle(EnemyModel e, int State)
    {
        bool ctrdl = false;
        //   2017/4/28 18:07:15 改为敌人状态
        e.State = (EnemyModel.E_ENEMY_STATE)State;
        if (State == 1)
        {
            ctrdl = true;
        }
        SetEff("wudi", ctrdl);
    }
}
