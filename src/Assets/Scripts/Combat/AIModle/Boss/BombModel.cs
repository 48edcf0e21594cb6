/*
 * Drives a bomb's flash child and its detonation. OpenFlash shows the flash. OpenExplode hides it,
 * sends an explosion with a fixed range and damage, and then ends the run. SetModel must be called
 * before a non-golden explosion so that the delayed failure event carries the enemy.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BombModel : MonoBehaviour
{
    private GameObject m_falsh;

    private EnemyModel m_enemyModel;

    public BombModel()
    {
    }

    private void Awake()
    {
        this.m_falsh = base.transform.Find("Flash").gameObject;
    }

    private void OnEnable()
    {
        // Each enable resets the flash to hidden.
        this.m_falsh.SetActive(false);
    }

    public void SetModel(EnemyModel model)
    {
        this.m_enemyModel = model;
    }

    public void OpenFlash()
    {
        this.m_falsh.SetActive(true);
    }

    public void OpenExplode()
    {
        this.m_falsh.SetActive(false);
        DamageInfo.DamageType damageType = DamageInfo.DamageType.AllExplosion;
        ItemUseData itemData = new ItemUseData();
        itemData.Item_type = (ObscuredInt)5;
        itemData.Item_range = (ObscuredFloat)100f;
        itemData.Item_damage_lower = (ObscuredFloat)1000000f;
        itemData.Item_damage_upper = (ObscuredFloat)1000000f;
        vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(base.gameObject, EventName.EXPLOSION_CREATE, damageType, itemData, vp_TargetEventOptions.DontRequireReceiver);
        if (GlobalLevelData.Instance.IsGolden())
        {
            vp_GlobalEvent.Send(EventName.NO_REBORN);
            vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        }
        else
        {
            vp_GlobalEvent.Send(EventName.NO_REBORN);
            // Outside golden mode, NO_REBORN goes out at once and the failure event follows one
            // second later through TimerUtil.
            TimerUtil.In(1f, new TimerUtil.Callback(this.DelaySendFailed));
        }
    }

    private void DelaySendFailed()
    {
        vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, this.m_enemyModel);
    }
}
